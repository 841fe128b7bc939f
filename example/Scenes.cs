// The host's part of the game's scenes: the objects Unity would load for MainMenu and Gameplay,
// with blank placeholders for art and sound. Every decision stays in the game's scripts.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandIn;

/// <summary>
/// Builds the objects of the MainMenu and Gameplay scenes when the host loads them. Menu and
/// LevelSelect keep the scripts built by the last MainMenu load, so Program can press their
/// buttons.
/// </summary>
public static class Scenes
{
    public static MainMenuManager Menu;
    public static LevelSelectionManager LevelSelect;

    /// <summary>
    /// Program calls this before its first LoadScene, so both scene names have their builders by
    /// then.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("Gameplay", Gameplay);
    }

    /// <summary>
    /// The parent is given as a component, and the new object goes under that component's
    /// transform; with active false the object starts inactive.
    /// </summary>
    public static GameObject Make(string name, Component parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object; reach the object through its gameObject.
    /// </summary>
    public static T Make<T>(string name, Component parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>Fills each empty engine reference of the script as a designer would: a child object
    /// named after the field (hidden unless the name says it is to be disabled), with the component
    /// the field asks for; one such child for an empty array; a blank asset. A field of a shared
    /// object's type gets that object.</summary>
    public static void Wire(Component script, params Component[] shared)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Only fields the inspector would show count: public ones, or private ones marked
            // SerializeField.
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
            object value = field.GetValue(script);
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Skips fields whose type, or array element type, is not an engine object, and fields
            // already set: a non-null reference or an array with at least one element.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || (value is Array a ? a.Length > 0 : (UnityEngine.Object)value != null)) continue;
            // The first shared object of a matching type wins. In Wire(level, player, autoCam), a
            // ThirdPersonCharacter field gets player and an AutoCam field gets autoCam. A
            // GameObject field matches neither, because both are components, so it gets a blank.
            object made = shared.FirstOrDefault(type.IsInstanceOfType) ?? Blank(type, field.Name, script);
            // An empty array field becomes a one-element array that holds the made object.
            if (field.FieldType.IsArray)
            {
                var array = Array.CreateInstance(type, 1);
                array.SetValue(made, 0);
                made = array;
            }
            field.SetValue(script, made);
        }
    }

    static object Blank(Type type, string name, Component owner)
    {
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            // Material is built through its shader constructor with no shader; every other asset
            // type is built through its parameterless constructor.
            var asset = type == typeof(Material) ? new Material((Shader)null) : (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
        // The new child starts inactive unless the field name contains "Disable", and the match is
        // case-sensitive. A field named levelObjective starts hidden; one named DisableButton
        // starts shown.
        var go = Make(name, owner, name.Contains("Disable"));
        if (type == typeof(GameObject)) return go;
        // GetComponent comes first, so a Transform field gets the new object's own transform
        // rather than a second one.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    /// <summary>
    /// Returns an inactive root object with an AudioSource whose clip is named after it, for
    /// example LevelCompletePanelSound.
    /// </summary>
    static GameObject WithSound(string name)
    {
        var source = Make<AudioSource>(name, null, false);
        source.clip = new AudioClip { name = name + "Sound" };
        return source.gameObject;
    }

    public static SoundManager Sound()
    {
        var sound = Make<SoundManager>("SoundManager");
        Wire(sound);
        return sound;
    }

    /// <summary>
    /// mainMenuPanel is set before Wire, so it stays an active root object. Wire then adds
    /// LevelSelectionPanel as an inactive child of the menu.
    /// </summary>
    public static void MainMenu()
    {
        Sound();
        Menu = Make<MainMenuManager>("MainMenuManager");
        Menu.mainMenuPanel = Make("MainMenuPanel");
        Wire(Menu);
        LevelSelect = Make<LevelSelectionManager>("LevelSelectionManager");
        // This runs after Wire(Menu), because LevelSelectionPanel is empty until then. Both
        // managers then share the same two panels.
        LevelSelect.levelSelectionPanel = Menu.LevelSelectionPanel;
        LevelSelect.mainMenuPanel = Menu.mainMenuPanel;
        // Builds five level buttons under the selection manager, each with an Image and locked.
        // Wire then sees the array filled and leaves it alone. Which buttons unlock is left to the
        // game.
        LevelSelect.levels = Enumerable.Range(1, 5).Select(i =>
        {
            var button = Make<Button>("Level" + i, LevelSelect);
            button.interactable = false;
            button.gameObject.AddComponent<Image>();
            return button.gameObject;
        }).ToArray();
        Wire(LevelSelect);
    }

    public static void Gameplay()
    {
        var manager = Make<SchoolDoctorGameManager>("SchoolDoctorGameManager");
        var player = Make<ThirdPersonCharacter>("Player");
        var autoCam = Make<AutoCam>("AutoCam");
        // The camera follows the player from the start.
        autoCam.SetTarget(player.transform);
        manager.player = player.gameObject;
        manager.autoCam = autoCam;
        manager.levelCompletePanel = WithSound("LevelCompletePanel");
        manager.levelFailedPanel = WithSound("LevelFailedPanel");
        manager.leftJoystick = Make<LeftJoystick>("LeftJoystick").gameObject;
        Wire(manager.leftJoystick.GetComponent<LeftJoystick>());
        manager.levelCompleteNextButton = Make("LevelCompleteNextButton", manager);
        // The levels show objectivePanel and OK hides levelObjective: one panel, under both names.
        manager.objectivePanel = manager.levelObjective = Make("ObjectivePanel", manager, false);
        // One objective for each level, in the same order as Scenes below.
        manager.objectives = new[]
        {
            "Take the injured boy to the hospital in the ambulance",
            "A boy has collapsed: give him CPR",
            "A boy's heart has stopped: use the defib",
            "Help the injured boys in the gymnasium",
            "A boy has a heat stroke: check his vitals",
        };
        // Each level is an inactive root object. It is wired with player and autoCam, so its
        // character and camera fields point at the objects the manager holds.
        manager.Scenes = new[] { typeof(AmbulanceScene), typeof(CPRScene), typeof(DefibScene), typeof(GymnasiumScene), typeof(HeatStrokeScene) }
            .Select(type =>
            {
                var level = (CustomSceneManager)Make(type.Name, null, false).AddComponent(type);
                Wire(level, player, autoCam);
                return level;
            }).ToArray();
        // Spawn point i stands at (i*10, 0, 5) and is turned i*30 degrees about y. For example,
        // SpawnPoint2 is at (20, 0, 5), facing 60 degrees.
        manager.spawnPoints = Enumerable.Range(0, 5).Select(i =>
        {
            var point = Make("SpawnPoint" + i);
            point.transform.position = new Vector3(i * 10, 0, 5);
            point.transform.rotation = Quaternion.Euler(0, i * 30, 0);
            return point;
        }).ToArray();
        // This runs after every explicit assignment, so only the fields still empty get blanks.
        Wire(manager);

        Make<ActiveSceneManager>("ActiveSceneManager");
        var modules = Make<ModulesManager>("ModulesManager");
        // Skip(1) drops NONE, the first value. That leaves one inactive module child for each of
        // the other twelve Modules values, each tagged through ModuleType.
        modules.moduleType = Enum.GetValues(typeof(Modules)).Cast<Modules>().Skip(1).Select(type =>
        {
            var module = Make<ModuleParent>(type.ToString(), modules, false);
            module.gameObject.AddComponent<ModuleType>().type = type;
            return module.gameObject;
        }).ToArray();
        Wire(modules);
        var sound = Make<SoundHandlerGameplay>("SoundHandlerGameplay");
        sound.gameplayBGM = new AudioClip { name = "GameplayMusic" };
        // The two environment sources come from WithSound, so they start on inactive objects.
        sound.environmentAudioSources = new[] { "Traffic", "Birds" }.Select(name => WithSound(name).GetComponent<AudioSource>()).ToArray();
        Wire(Make<ReportManager>("ReportManager"));
        var slider = Make<SliderAndMessageManager>("SliderAndMessageManager");
        Wire(slider);
        // This must follow Wire(slider), which is what creates fillSlider; set any earlier, it
        // would still be empty.
        slider.fillSlider.maxValue = 100;
    }
}
