/*
 * Checks small reusable behaviours that react to enabling, disabling, elapsed time, trigger and
 * animation messages, drag and drop, link clicks and key input. The first test stacks many of them
 * on one object and asserts their combined result. Objects are made directly with Scenes.Make
 * rather than through a registered scene, and time moves only through Host.Run and Host.Frame.
 */
using System.Collections.Generic;
using System.Linq;
using PopulationEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandIn;
using Xunit;

public class ObjectEventTests : GameTest
{
    static GameObject Make(string name, bool active = true) => Scenes.Make(name, null, active);

    [Fact]
    public void U1_ObjectTogglesAndEvents()
    {
        var panel = Make("Panel", false);
        // Both is in both the On and the Off list. After the wait it is expected off, so the Off
        // list wins.
        GameObject[] on = { Make("On", false), Make("Both", false) }, off = { on[1], Make("Off") };
        var start = panel.AddComponent<LevelStart>();
        (start._ThingstoOnOff.On, start._ThingstoOnOff.Off) = (on, off);
        var fired = new List<string>();
        start.StartEvnt.AddListener(() => fired.Add("start"));
        // The child starts at scale zero; enabling the panel is expected to bring it to one.
        var child = Scenes.Make<RectTransform>("Child", panel.transform);
        child.localScale = Vector3.zero;
        var animator = panel.AddComponent<Animator>();
        var text = panel.AddComponent<Text>();
        (panel.AddComponent<TextInput>().Reference = Scenes.Make<Text>("Reference")).text = "Hi";
        var nabur = panel.AddComponent<OnEnableBtn>().Nabur = Make("Nabur");
        panel.AddComponent<OnEnableItween>().SetPos = new Vector3(4, 2);
        var hide = panel.AddComponent<DisableObjectOnEnable>().objectToDisable = Make("Hide");
        var show = panel.AddComponent<EnableObjectOnEnable>().objectToEnable = Make("Show", false);
        panel.AddComponent<DisableObjectOnDisable>().objectToDisable = show;
        // A DisableObjectOnDisable with no target is added, and disabling the panel must still
        // work.
        panel.AddComponent<DisableObjectOnDisable>();
        panel.AddComponent<OnEnableAnim>();
        panel.AddComponent<TriggerEvent>().Trigger.AddListener(() => fired.Add("event"));
        panel.AddComponent<AnimTrigger>().Trigger.AddListener(() => fired.Add("anim"));
        panel.AddComponent<FadeTrigger>().AnimTrigger.AddListener(() => fired.Add("fade"));
        panel.AddComponent<ColliderTriggerEvent>().Trigger.AddListener(() => fired.Add("2D"));
        panel.AddComponent<LevelEndTrigger>().Trigger.AddListener(() => fired.Add("3D"));
        var reset = panel.AddComponent<resetPos>();
        var buttons = new[] { reset.Btn1 = Make("Btn1"), reset.btn2 = Make("btn2") };
        var clip = Scenes.Make<DisableObjectAfterAnimation>("Clip").gameObject;
        // Activating the panel applies every on-enable behaviour at once. The text is copied from
        // Reference, the child is scaled to one, the animator is off, Nabur and Hide are off, and
        // Show is on.
        panel.SetActive(true);
        Assert.Equal(("Hi", Vector3.one, false, false, false, true), (text.text, child.localScale, animator.enabled, nabur.activeSelf, hide.activeSelf, show.activeSelf));
        // After 0.5 s the On/Off lists have applied and the panel has moved to (2,1), partway
        // toward SetPos (4,2).
        Host.Run(0.5f);
        Assert.Equal((true, false, false, new Vector3(2, 1)), (on[0].activeSelf, on[1].activeSelf, off[1].activeSelf, panel.transform.position));
        foreach (var message in new[] { "AnimTirggerT", "AnimationTrigger", "AnimTrigger" }) panel.SendMessage(message);
        panel.SendMessage("OnTriggerEnter2D", Scenes.Make<BoxCollider2D>("Ball"));
        panel.SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("Ball"));
        // Seven entries are expected, in this order, from enabling the panel and the five
        // messages.
        Assert.Equal(new[] { "event", "start", "anim", "fade", "event", "2D", "3D" }, fired);
        // resetPos's two buttons are expected to be off.
        Assert.DoesNotContain(buttons, button => button.activeSelf);

        animator.enabled = true;
        // DisableGameObject hides the clip. DisableAnimObj hides the panel and turns off its
        // animator, and hiding the panel also hides Show.
        clip.SendMessage("DisableGameObject");
        panel.SendMessage("DisableAnimObj");
        Assert.False(clip.activeSelf || panel.activeSelf || animator.enabled || show.activeSelf);
        // Enabling through ObjectManager fires the panel's on-enable listener again, making 8.
        ObjectManager.EnableObjects(new[] { clip, panel }, true);
        Assert.True(clip.activeSelf && panel.activeSelf && fired.Count == 8);
    }

    [Fact]
    public void U1_TimedToggles()
    {
        var wait = Make("Wait").AddComponent<OnEnablewait>();
        GameObject[] switched = { Make("On", false), Make("Off") };
        (wait.On, wait.Off) = (switched[..1], switched[1..]);
        var fade = Make("Fade", false);
        var alpha = (fade.AddComponent<ImageFade>().image = fade.AddComponent<Image>()).canvasRenderer;
        fade.SetActive(true);
        var bomb = Make("Bomb");
        // autoDestroy at 1.5 s: the bomb is there at 1.48 s and gone by 1.54 s. The fade's alpha
        // is still 1 at 1.48 s and just below 1 by 1.54 s.
        bomb.AddComponent<autoDestroy>().time = 1.5f;
        Host.Run(1.48f);
        Assert.True(bomb && alpha.GetAlpha() == 1);
        Host.Run(0.06f);
        Assert.True(!bomb && alpha.GetAlpha() is > 0.9f and < 1);
        // At 3 s the wait has switched On and Off while the fade object is still active; it is
        // hidden by 3.5 s.
        Host.Run(1.46f);
        Assert.Equal(new[] { true, false, true }, switched.Append(fade).Select(o => o.activeSelf));
        Host.Run(0.5f);
        Assert.False(fade.activeSelf);
        // Activating the fade again resets its alpha to 1.
        fade.SetActive(true);
        Assert.Equal(1, alpha.GetAlpha());
        switched[0].SetActive(false);
        // Toggling enabled restarts the wait, which turns On back on at 3 s and not before.
        wait.enabled = false;
        wait.enabled = true;
        Host.Run(2.98f);
        Assert.False(switched[0].activeSelf);
        Host.Run(0.02f);
        Assert.True(switched[0].activeSelf);
    }

    [Fact]
    public void U2_DragAndDropIntoSlots()
    {
        var home = Make("Home");
        var item = Scenes.Make<DragHandeler>("Item", home.transform).gameObject;
        var group = item.AddComponent<CanvasGroup>();
        Slot empty = Scenes.Make<Slot>("Empty"), full = Scenes.Make<Slot>("Full");
        Scenes.Make("Occupant", full);
        var data = new PointerEventData();
        void DragTo(Slot slot, float x, float y)
        {
            Host.Pointer(item, EventTriggerType.BeginDrag, data);
            Host.SetPointer(new Vector3(x, y));
            Host.Pointer(item, EventTriggerType.Drag, data);
            Host.Pointer(slot.gameObject, EventTriggerType.Drop, data);
            // During the drag the item's group must not block raycasts.
            Assert.False(group.blocksRaycasts);
            Host.Pointer(item, EventTriggerType.EndDrag, data);
        }
        // Full already holds a child, so the drop is refused. The item returns to Home at the
        // origin, the static dragged item is cleared and raycasts are blocked again.
        DragTo(full, 7, 3);
        Assert.Equal((null, home.transform, Vector3.zero, true), (DragHandeler.ItemBeingDragged, item.transform.parent, item.transform.position, group.blocksRaycasts));
        // Empty accepts the item, records it and keeps the pointer position.
        DragTo(empty, 2, 8);
        Assert.Equal((item, new Vector3(2, 8), true), (empty.item, item.transform.position, group.blocksRaycasts));

        var rect = Make("Draging").AddComponent<RectTransform>();
        rect.position = new Vector3(5, 5);
        var draging = rect.gameObject.AddComponent<Draging>();
        // OnUIDrag moves by the pointer delta, (5,5) + (2,3) = (7,8). Ending the drag restores the
        // start position.
        draging.OnUIDrag(new PointerEventData { delta = new Vector2(2, 3) });
        Assert.Equal(new Vector3(7, 8), rect.position);
        draging.OnUIEndDrag(data);
        Assert.Equal(new Vector3(5, 5), rect.position);
    }

    [Fact]
    public void U3_ClickedLinkOpensItsUrl()
    {
        var text = Scenes.Make<TextPic>("Text");
        text.text = "<a href=home>Home</a> <a href=help>Help</a> <a href=shop>Shop</a>";
        var links = text.gameObject.AddComponent<HrefManager>().hyperLinkDetails;
        // Only home and help get URLs; shop has none.
        foreach (var name in new[] { "home", "help" }) links.Add(new HyperLinkDetails { hyperlinkName = name, hyperlinkURL = "https://" + name });
        Host.Frame();
        // The click position is computed from the index of a letter in the visible text "Home Help
        // Shop".
        void Click(int letter) => Host.Pointer(text.gameObject, EventTriggerType.PointerClick, new PointerEventData { position = new Vector2(letter - 49.5f, 0) });
        // Letter 6 falls in Help and letter 11 in Shop, which has no URL, so only help opens.
        Click(6);
        Click(11);
        // After the object is disabled and enabled, a click on Help opens exactly once more, for
        // two in all.
        text.gameObject.SetActive(false);
        text.gameObject.SetActive(true);
        Click(6);
        Assert.Equal(new[] { "Application.OpenURL: https://help", "Application.OpenURL: https://help" }, Host.Log.Where(line => line.Contains("OpenURL")));
    }

    public class Npc : MonoBehaviour
    {
        public static readonly List<Npc> made = new();
        /// <summary>
        /// Records every instance in a static list as it wakes, including the prefab itself.
        /// </summary>
        void Awake() => made.Add(this);
    }

    [Fact]
    public void U4_ReleasingSpaceRegeneratesTheCrowd()
    {
        var crowd = Make("Crowd").AddComponent<PopulationGenerator>();
        crowd.npcPrefabs = new[] { Scenes.Make<Npc>("Npc").gameObject };
        Make("Populate").AddComponent<CustomPopulateScript>().populationGen = crowd;
        var unset = Scenes.Make<CustomPopulateScript>("Unset");
        Host.Frame();
        // A populate script with no generator set logs a request to fill the slot.
        Assert.Equal(1, Host.Logged("fill in Population Gen slot"));
        Object.Destroy(unset);
        // Each press and release of Space is expected to make 10 NPCs. On key-down the count is
        // made - 10 (1 with only the prefab, then 11). After release it is made. Only 10 carry
        // NPCEvents, so after the second round the earlier crowd no longer does.
        foreach (var made in new[] { 11, 21 })
        {
            Host.Press(KeyCode.Space);
            Host.Frame();
            Assert.Equal(made - 10, Npc.made.Count);
            Host.Release(KeyCode.Space);
            Host.Frame();
            Assert.Equal((made, 10), (Npc.made.Count, Npc.made.Count(npc => npc.GetComponent<NPCEvents>())));
        }
    }
}
