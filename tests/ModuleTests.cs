/*
 * Drives gameplay modules (module switching, wound healing, ECG, x-ray and MRI) inside a started
 * level. It builds each module's script, wires tool objects by hand, then simulates touches,
 * pointer events, held buttons and passing time. Play starts a level and accepts its first
 * objective, so the module under test comes next. Results are read through the shared singletons
 * for the message line, fill slider, report and objective text. Each test ends by checking what
 * its level does after the module completes, which differs by level number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ModuleTests : GameTest
{
    static void Play(int level) => StartGameplay(level).ObjectiveOK();

    /// <summary>
    /// Makes a component named after its type inside Host.Build and lets the caller set fields
    /// before Scenes.Wire runs on it. Values given in set are therefore in place when it is wired.
    /// </summary>
    static T Build<T>(System.Action<T> set) where T : Component
    {
        T script = null;
        Host.Build(() =>
        {
            set(script = Scenes.Make<T>(typeof(T).Name));
            Scenes.Wire(script);
        });
        return script;
    }

    static Sprite[] Sprites() => new[] { new Sprite(), new Sprite(), new Sprite() };
    /// <summary>
    /// moduleType is indexed by the enum value minus one; this reads whether that entry is active.
    /// </summary>
    static bool On(Modules type) => ModulesManager.instance.moduleType[(int)type - 1].activeSelf;
    static string Objective => SchoolDoctorGameManager.instance.objectiveText.text;
    static string Message => SliderAndMessageManager.instance.messageText.text;

    /// <summary>
    /// Sends target a trigger message with the tool's 2D box collider as the argument, as if the
    /// tool touched it. The message defaults to trigger enter.
    /// </summary>
    static void Touch(Component target, Component tool, string message = "OnTriggerEnter2D") =>
        target.SendMessage(message, tool.GetComponent<BoxCollider2D>());

    /// <summary>
    /// Presses a held UI button, runs the given seconds, then releases it.
    /// </summary>
    static void Hold(System.Action<bool> button, float seconds)
    {
        button(true);
        Host.Run(seconds);
        button(false);
    }

    [Fact]
    public void D1_ModulesManagerTurnsOnTheFirstModuleOfTheType()
    {
        StartGameplay(0);
        var modules = ModulesManager.instance;
        var ecg = modules.moduleType[(int)Modules.ECG - 1];
        // The list becomes MRI, ECG and a copy of ECG. EnableModule(ECG) must then turn on only
        // the first ECG entry, index 1, and leave the copy off.
        modules.moduleType = new[] { modules.moduleType[(int)Modules.MRI - 1], ecg, Object.Instantiate(ecg) };
        modules.EnableModule(Modules.ECG);
        Assert.Equal(new[] { false, true, false }, modules.moduleType.Select(entry => entry.activeSelf));
        var module = modules.activeModule;
        Assert.Same(ecg.GetComponent<ModuleParent>(), module);
        Assert.True(modules.hudCanvas.renderMode == RenderMode.ScreenSpaceCamera && modules.hudCanvas.worldCamera == modules.camera);
        // With this component attached, disabling the module puts the HUD canvas back to overlay
        // mode.
        ecg.AddComponent<EnableScreenSpaceOverlayOnDisable>();
        ecg.SetActive(false);
        Assert.Equal(RenderMode.ScreenSpaceOverlay, modules.hudCanvas.renderMode);

        // The first StartModule's callback runs once on completion. Starting again without a
        // callback must not replay it, so calls stays 1.
        int calls = 0;
        module.StartModule(() => calls++);
        module.ModuleCompleted();
        module.StartModule();
        module.ModuleCompleted();
        Assert.Equal(1, calls);
    }

    // Each wound module root holds its own HealingManager and tools; a level's second wound module
    // must be played with its own.
    [Theory]
    [InlineData(WOUNDTYPE.LEGWOUND, 1, WOUNDTYPE.ARMWOUND)]
    [InlineData(WOUNDTYPE.LEGBANDAGE, 0, null)]
    [InlineData(WOUNDTYPE.LEGBANDAGE, 3, WOUNDTYPE.HEADBANDAGE)]
    public void D2_WoundHealedStepByStepThenItsLevelTold(WOUNDTYPE type, int level, WOUNDTYPE? next)
    {
        Play(level);
        var slider = SliderAndMessageManager.instance;
        // Builds a HealingManager with four tools and a WoundedLeg of the given type under the
        // module's root. It returns the treatment as a closure, so both kits exist before either
        // is played.
        System.Action Kit(WOUNDTYPE type, Modules module)
        {
            var root = ModulesManager.instance.moduleType[(int)module - 1].GetComponent<ModuleParent>();
            var healing = Scenes.Make<HealingManager>("HealingManager", root);
            var tools = new[] { "cotton", "Injection", "Stapler", "bandage" }.Select((name, i) =>
            {
                // The first three tools start active and the bandage starts hidden. Only cotton (i
                // 0) and bandage (i 3) get enabled colliders, since i % 3 is 0 for those two. Each
                // tool sits at x = i, y = 1.
                var tool = Scenes.Make<Image>(name, healing, i < 3);
                tool.gameObject.AddComponent<BoxCollider2D>().enabled = i % 3 == 0;
                tool.gameObject.AddComponent<Animator>();
                tool.transform.position = new Vector3(i, 1, 0);
                return tool.gameObject.AddComponent<MoveWithMouse>().gameObject;
            }).ToArray();
            (healing.Cotton, healing.Injection, healing.Stapler, healing.Bandage) = (tools[0], tools[1], tools[2], tools[3]);
            (healing.cottonImage, healing.stapleImages) = (tools[0].GetComponent<Image>(), Sprites());
            // Three stapler positions match the three staple presses and the three staple sprites.
            healing.staplerTransforms = new[] { healing.transform, healing.transform, healing.transform };
            Scenes.Wire(healing);
            var wound = Scenes.Make<WoundedLeg>("WoundedLeg", root);
            wound.woundType = type;
            Scenes.Wire(wound);
            return () =>
            {
                var cotton = tools[0].GetComponent<BoxCollider2D>();
                // Drags the cotton and keeps it on the wound once per frame until its collider is
                // switched off, or for 400 frames.
                void Rub(float delta)
                {
                    for (int i = 0; i < 400 && cotton.enabled; i++, Host.Frame())
                    {
                        Host.Pointer(tools[0], EventTriggerType.Drag, new PointerEventData { delta = new Vector2(delta, 0) });
                        Touch(wound, cotton, "OnTriggerStay2D");
                    }
                }
                // A drag with zero delta must make no progress: the message stays up, the slider
                // stays at 0 and the cotton stays usable.
                Rub(0);
                Assert.True(slider.message.activeSelf && slider.fillSlider.value == 0 && cotton.enabled);
                Assert.True(slider.message.activeSelf && slider.fillSlider.value == 0 && cotton.enabled);
                // Real rubbing finishes cleaning. The cotton returns to its start, Vector3.up (x 0
                // as the first tool), and stops catching raycasts.
                Rub(0.1f);
                Assert.Equal(("Now Give injection", Vector3.up, false), (Message, cotton.transform.position, healing.cottonImage.raycastTarget));

                Touch(wound, tools[1].transform);
                Host.Run(7);
                // Only wound types ordered after HEADBANDAGE have a stapler step. The bandage
                // types go straight to a prompt naming Leg or Head.
                Assert.Equal(type > WOUNDTYPE.HEADBANDAGE ? "Now Stitch the wound using stapler" : "Now Apply Bandage On " + (type == WOUNDTYPE.LEGBANDAGE ? "Leg" : "Head"), Message);
                if (type > WOUNDTYPE.HEADBANDAGE)
                {
                    Touch(wound, tools[2].transform);
                    for (int press = 0; press < 3; press++)
                    {
                        wound.Staple();
                        Host.Run(2);
                    }
                    // Three presses two seconds apart reveal the bandage tool.
                    Assert.True(Message == "Now Cover the wound with bandage" && tools[3].activeSelf);
                }
                Touch(wound, tools[3].transform);
                // By 10.5 s the bandage image shows but healing is not yet complete. Within one
                // more second it completes and the first report field is locked.
                Host.Run(10.5f);
                Assert.True(wound.legBandageImage.gameObject.activeSelf && !healing.healingComplete);
                Host.Run(1);
                Assert.True(healing.healingComplete && !ReportManager.instance.inputFields[0].interactable);
                // Extra time lets the level react before the caller checks.
                Host.Run(5);
            };
        }
        // LEGWOUND uses the leg module and both bandage cases use the bandage module. The second
        // kit goes on the arm or head module.
        var treat = Kit(type, type == WOUNDTYPE.LEGWOUND ? Modules.WOUNDHEALINGLEG : Modules.WOUNDHEALINGBANDAGE);
        var treatNext = next == null ? null : Kit(next.Value, next == WOUNDTYPE.ARMWOUND ? Modules.WOUNDHEALINGARM : Modules.HEADBANDAGE);
        ModulesManager.instance.EnableModule(type == WOUNDTYPE.LEGWOUND ? Modules.WOUNDHEALINGLEG : Modules.WOUNDHEALINGBANDAGE);
        // The slider starts at 50, so the later zero check proves the module reset it.
        slider.fillSlider.value = 50;
        Host.Frame();
        treat();
        // Level 0 opens the report, level 1 enables the arm wound module and level 3 sets a school
        // objective.
        Assert.True(level switch
        {
            0 => ReportManager.instance.report.activeSelf,
            1 => On(Modules.WOUNDHEALINGARM),
            _ => Objective.Contains("go to school"),
        });
        // Level 3 needs its objective accepted and the head module enabled through the gymnasium
        // scene before the second kit is played.
        if (level == 3)
        {
            SchoolDoctorGameManager.instance.ObjectiveOK();
            GymnasiumScene.instance.EnableHeadBandageModule();
        }
        Host.Frame();
        treatNext?.Invoke();
        // Level 1 ends in the conversation after first aid, and level 3 logs one head bandage
        // update.
        Assert.True(level switch
        {
            1 => CPRScene.instance.conversationAfterFirstAid.activeSelf,
            3 => Host.Logged("head bandage updated") == 1,
            _ => true,
        });
    }

    [Theory, InlineData(2, "to ambulance"), InlineData(3, "to XRAY Room")]
    public void D3_ECGElectrodesThenPressesOnThePeaksTellTheLevel(int level, string objective)
    {
        Play(level);
        var ecg = Build<ECGManager>(ecg =>
        {
            (ecg.instructions, ecg.maxWavesCount, ecg.pickSprites, ecg.appliedSprites) = (new[] { "Apply the electrodes" }, 3, Sprites(), Sprites());
            ecg.ecgPoints = Enumerable.Range(0, 3).Select(i => Scenes.Make<MoveWithMouse>("Electrode" + i, ecg).gameObject).ToArray();
        });
        // The record button is shown and the wave animator starts off, so UpdateWaves can be seen
        // turning it on.
        ecg.ecgRecordButton.gameObject.SetActive(true);
        ecg.waveImage.gameObject.AddComponent<Animator>().enabled = false;
        Host.Frame();
        ecg.EnableNextInstructions();
        ecg.UpdateWaves();
        Host.Frame();
        Assert.True(Message == "Apply the electrodes" && ecg.waveImage.GetComponent<Animator>().enabled && ecg.wavesMaterial.mainTextureOffset.x > 0);
        void Shows(Sprite sprite, int index)
        {
            ecg.SwitchSprites(index);
            Assert.Same(sprite, ecg.originalEcgImage.sprite);
        }
        // Sprite selection follows the applied flags. Hovering electrode 1 with none applied shows
        // its pick sprite, and leaving shows none. With red and yellow applied, index 2 shows
        // applied sprite 1. Once green is applied too, it shows applied sprite 2.
        ECGManager.redApplied = ECGManager.yellowApplied = ECGManager.greenApplied = false;
        Host.Pointer(ecg.ecgPoints[1], EventTriggerType.PointerEnter, null);
        Shows(ecg.pickSprites[1], 1);
        Host.Pointer(ecg.ecgPoints[1], EventTriggerType.PointerExit, null);
        Shows(null, 0);
        ECGManager.redApplied = ECGManager.yellowApplied = true;
        Shows(ecg.appliedSprites[1], 2);
        ECGManager.greenApplied = true;
        Shows(ecg.appliedSprites[2], 2);

        // The joystick is moved off centre so its reset to zero on completion can be seen.
        var stick = SchoolDoctorGameManager.instance.leftJoystick.GetComponent<LeftJoystick>().stick;
        stick.localPosition = Vector3.one;
        // A press counts when the waves are scaled to 1.3 in y and not at 1. The first counted
        // press gives 1/3 and locks the button for one second. Two more reach maxWavesCount 3 and
        // complete the ECG.
        void Press(float scale)
        {
            ecg.wavesRectTransform.localScale = new Vector3(1, scale, 1);
            ecg.CheckECG();
        }
        Press(1.3f);
        Press(1);
        Assert.True(ecg.ecgCountText.text == "1/3" && !ecg.ecgRecordButton.interactable);
        Host.Run(1);
        Assert.True(ecg.ecgRecordButton.interactable);
        Press(1.3f);
        Press(1.3f);
        Assert.True(Message == "ECG Complete!" && stick.localPosition == Vector3.zero && !ecg.ecgRecordButton.gameObject.activeSelf);
        // Six seconds after completion the objective names the level's next place.
        Host.Run(6);
        Assert.Contains(objective, Objective);
    }

    [Theory, InlineData(0), InlineData(3)]
    public void D4_XRayMachineAlignedThenImageAlignedAndScannedTellsTheLevel(int level)
    {
        Play(level);
        // The machine is given the bed's name to look for; the wall is a second collider placed
        // elsewhere.
        Scenes.Make<BoxCollider>("XrayBed").transform.position = Vector3.forward;
        Scenes.Make<BoxCollider>("Wall").transform.position = new Vector3(1, 0, 2);
        var machine = Build<MoveSlider>(machine =>
            (machine.rayCastObjectName, machine.machineAdjustedColor, machine.machineExitColor, machine.maxX) = ("XrayBed", Color.red, Color.white, 1));
        machine.rayCastPoint2.localPosition = Vector3.right * 0.4f;
        var material = machine.sliderTrigger.AddComponent<MeshRenderer>().material;
        // The machine starts aligned, so its trigger shows machineAdjustedColor. One second up
        // leaves alignment and shows the exit color. Holding down for 3.5 s aligns it again and
        // completes: the script is disabled, the two object lists swap and the full-body x-ray
        // module turns on.
        Host.Frame();
        Assert.Equal(Color.red, material.color);
        Hold(machine.MoveUp, 1);
        Assert.Equal(Color.white, material.color);
        Host.Run(3);
        Assert.False(machine.objectsToEnable[0].activeSelf);
        Hold(machine.MoveDown, 3.5f);
        Assert.False(machine.enabled || machine.objectsToDisable[0].activeSelf);
        Assert.True(machine.objectsToEnable[0].activeSelf && On(Modules.FULLBODYXRAY));
        // The enabled object is hidden and stays hidden, so the completion ran once.
        machine.objectsToEnable[0].SetActive(false);
        Host.Run(1);
        Assert.False(machine.objectsToEnable[0].activeSelf); // it started once

        var panel = Scenes.Make<RectTransform>("XrayPanel");
        var image = Scenes.Make<Image>("XrayImage", panel);
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        image.gameObject.AddComponent<BoxCollider2D>();
        var mover = image.gameObject.AddComponent<XrayImage>();
        mover.parentRectTransform = panel;
        // The scan's fill speed is 50, and the target matches the image by the name XrayImage.
        var xray = Build<XRayManager>(xray => (xray.instructions, xray.sliderFillSpeed, xray.XrayImage) = (new[] { "Line up the x-ray" }, 50, image));
        var target = Scenes.Make<CheckXrayIntersection>("XrayTarget");
        target.nameToCompare = "XrayImage";
        var button = xray.XrayButton.gameObject;
        var slider = SliderAndMessageManager.instance.fillSlider;
        button.SetActive(true);
        // With the button shown, touching after 3 s to the right hides it. After 2 s back to the
        // left, touching shows it again and stops the mover.
        Hold(mover.MoveRight, 3);
        Touch(target, image, "OnTriggerStay2D");
        Assert.False(button.activeSelf);
        Hold(mover.MoveLeft, 2);
        Touch(target, image, "OnTriggerStay2D");
        Assert.True(button.activeSelf && !mover.enabled);

        // Letting go of the scan after 1 s resets the slider and hides it. A held scan completes
        // within 2.1 s and hides the button. The final image appears about a second later and the
        // full-screen image two seconds after that.
        xray.XRayScan(true);
        Host.Run(1);
        xray.XRayScan(false);
        Assert.False(slider.value > 0 || slider.gameObject.activeSelf);
        xray.XRayScan(true);
        Host.Run(2.1f);
        Assert.False(button.activeSelf || xray.finalXrayImage.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(xray.finalXrayImage.gameObject.activeSelf);
        Host.Run(2);
        Assert.True(xray.isXrayComplete && xray.fullScreenXRAYImage.activeSelf);
        xray.SendCallToSceneFunctions();
        Assert.Contains("take the boy to Doctor room", Objective);
    }

    [Theory, InlineData(2), InlineData(3)]
    public void D5_MRIBasePlacedThenHeldScanCompletesIt(int level)
    {
        Play(level);
        var mriBase = Build<MoveMRIBase>(mriBase => mriBase.maxX = 2);
        mriBase.transform.SetParent(Scenes.Make("MRIRoom").transform);
        // With the parent turned 90 degrees, the base's movement shows on the local z axis: one
        // second left reaches 2, and one second right returns to zero.
        mriBase.transform.parent.rotation = Quaternion.Euler(0, 90, 0);
        var collider = mriBase.gameObject.AddComponent<BoxCollider>();
        var trigger = Build<MRIBaseTrigger>(trigger => (trigger.objectToTrigger, trigger.triggerEnterColor, trigger.triggerExitColor) = ("MoveMRIBase", Color.red, Color.white));
        var screen = Scenes.Make("MRIScreen");
        var scanner = Build<CityScane>(scanner =>
        {
            scanner.gameObject.AddComponent<Animator>();
            scanner.transform.SetParent(Scenes.Make("Panel", screen.transform).transform);
        });
        scanner.Bar.fillAmount = 0;

        // Entering the trigger shows the enter color. Leaving after 2 s resets the color and the
        // MRI module never starts, while staying 4 s starts it.
        trigger.SendMessage("OnTriggerEnter", collider);
        Assert.Equal(Color.red, trigger.meshRenderer.material.color);
        Host.Run(2);
        trigger.SendMessage("OnTriggerExit", collider);
        Host.Run(3);
        Assert.False(On(Modules.MRI) || trigger.meshRenderer.material.color != Color.white);
        trigger.SendMessage("OnTriggerEnter", collider);
        Host.Run(4);
        Assert.True(On(Modules.MRI));
        Hold(mriBase.MoveLeft, 1);
        Assert.Equal(new Vector3(0, 0, 2), mriBase.transform.localPosition);
        Hold(mriBase.MoveRight, 1);
        Assert.Equal(Vector3.zero, mriBase.transform.localPosition);

        // Releasing after a 3 s hold brings back the hand hint. Pressing again hides it and runs
        // the animator, and a 3.1 s hold completes the scan and locks the report field.
        scanner.CityScnner_Down();
        Host.Run(3);
        scanner.CityScanner_Up();
        Assert.True(scanner.hand.activeSelf);
        scanner.CityScnner_Down();
        Assert.False(scanner.hand.activeSelf || !scanner.GetComponent<Animator>().enabled);
        Host.Run(3.1f);
        scanner.CityScanner_Up();
        Assert.True(scanner.Notification_txt.text == "Complete" && !ReportManager.instance.inputFields[0].interactable);
        Host.Run(3);
        // The current scene's type is not known here, so its post-MRI objects are reached through
        // dynamic.
        Assert.True(((dynamic)ActiveSceneManager.instance.currentScene).objectsToEnableAfterMRI[0].activeSelf && screen.activeSelf);
        // Accepting the objective hides the MRI screen within 1.5 s.
        SchoolDoctorGameManager.instance.ObjectiveOK();
        Host.Run(1.5f);
        Assert.False(screen.activeSelf);
    }
}
