/*
 * Exercises the dentist tools against teeth built by hand. The helpers make items tagged Tooth
 * with an Image, an AudioSource holding a clip and a BoxCollider2D, and turn some items into
 * draggable tools. The tests drag those tools with pointer deltas, fake trigger and collision
 * contacts with SendMessage, move time on with Host, and read the objective that UIManager shows.
 * The constructor runs before each test and resets the static counters and flags, which would
 * otherwise carry over from the test before, then wires a fresh UIManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Scenes;

public class DentistToolTests : GameTest
{
    /// <summary>
    /// Counts every Awake, so the tests can count how many particle objects a tool made from
    /// SparkPrefab.
    /// </summary>
    public class Spark : MonoBehaviour
    {
        /// <summary>
        /// Static, so the constructor sets it back to zero before each test.
        /// </summary>
        public static int Made;
        void Awake() => Made++;
    }

    public DentistToolTests()
    {
        yelloTeethCheck.Counter = Spark.Made = 0;
        PointerCheck.ischek = false;
        Wire(Make<UIManager>("UIManager"));
    }

    /// <summary>
    /// Gives null while the objective panel is hidden, so Assert.Null means that no objective is on
    /// screen.
    /// </summary>
    static string Objective => UIManager.Instant.ObjectivePanel.activeSelf ? UIManager.Instant.ObjText.text : null;

    /// <summary>
    /// The false argument makes the object start inactive; the tests' activeSelf checks rely on
    /// this to see which objects the game switched on.
    /// </summary>
    static GameObject Hidden(string name) => Make(name, null, false);

    /// <summary>
    /// The AudioSource gets a clip so that later isPlaying checks can show a sound started; the
    /// position is a world position, even under a parent.
    /// </summary>
    static BoxCollider2D Item(float x, float y = 0, Component parent = null)
    {
        var item = Make<Image>("Tooth", parent);
        item.tag = "Tooth";
        item.transform.position = new Vector3(x, y, 0);
        item.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        return item.gameObject.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Each tool is an item at (x, y) that also carries an Animator, an EventTrigger and a
    /// ToolController, with T added last.
    /// </summary>
    static T Piece<T>(Component parent, float x, float y = 0) where T : Component
    {
        var piece = Item(x, y, parent).gameObject;
        foreach (var type in new[] { typeof(Animator), typeof(EventTrigger), typeof(ToolController) }) piece.AddComponent(type);
        return piece.AddComponent<T>();
    }

    /// <summary>
    /// Each read builds a new Spark under an inactive Prefabs root; it is meant to be handed to a
    /// tool as its particle.
    /// </summary>
    static GameObject SparkPrefab => Make<Spark>("Spark", Hidden("Prefabs").transform).gameObject;

    /// <summary>
    /// A pointer event that carries only a drag delta.
    /// </summary>
    static PointerEventData Delta(float x, float y) => new PointerEventData { delta = new Vector2(x, y) };

    /// <summary>
    /// Brushes the last yellow stain, then checks the tool's release and the hand-over to the
    /// anaesthesia injection.
    /// </summary>
    [Fact]
    public void X1_BrushingTheLastStainCallsForTheInjectionThatNumbs()
    {
        var tools = Make<RectTransform>("Tools");
        // Half scale, so the drag can be seen setting the tools back to one and the end of the
        // drag restoring 0.5.
        tools.localScale = Vector3.one * 0.5f;
        var tool = Piece<ToolDrage>(tools, 0);
        var sound = tool.GetComponent<AudioSource>();
        (tool.OtherTag, tool.Pointer, tool.Particl, tool.YellowTeeth) = ("Tooth", Make("Pointer"), SparkPrefab, true);
        var tooth = Item(4, -2);
        var stain = Make<yelloTeethCheck>("Stain", tooth).gameObject.AddComponent<Image>();
        stain.GetComponent<yelloTeethCheck>().ischeck = true;
        var swipe = Make<InjectionSwipe>("Injection", null, false);
        (swipe.Tube, swipe.nextTool, swipe.ischeck) = (Make("Tube"), Hidden("Pliers"), true);
        var step = Make<nextTool>("NextTool");
        (step.Next, step.Previous) = (swipe.gameObject, tool.gameObject);
        // Preset to 15 so this stain counts as the last one; after it the counter is expected back
        // at 0.
        yelloTeethCheck.Counter = 15;
        PointerCheck.ischek = nextTool.toothbrush = true;
        Host.Frame();

        // An event with no delta comes first; the second moves the brush from the origin by (4,
        // -2), exactly onto the tooth at (4, -2).
        tool.OnUIDrag(new BaseEventData());
        tool.OnUIDrag(Delta(4, -2));
        Assert.Equal(new Vector3(4, -2, 0), tool.transform.position);
        Assert.False(tool.Pointer.activeSelf || tools.localScale != Vector3.one || PointerCheck.ischek || nextTool.toothbrush);
        tool.SendMessage("OnTriggerStay2D", tooth);
        // Half a second of brushing is expected to take the stain alpha from 1 to 0.5, make 25
        // sparks and start the sound.
        Host.Run(0.5f);
        Assert.Equal(0.5f, stain.color.a, 2);
        Assert.True(Spark.Made == 25 && sound.isPlaying);
        while (stain) Host.Frame();
        Host.Frame();
        Assert.False(tooth.enabled);

        // Tilted by 30 degrees so the test can check that the brush turns back to identity within
        // half a second of release.
        tool.transform.rotation = Quaternion.Euler(0, 0, 30);
        tool.OnUIEndDrag(Delta(0, 0));
        Assert.True(!tool.GetComponent<Animator>().enabled && !sound.isPlaying && tools.localScale == Vector3.one * 0.5f && PointerCheck.ischek && nextTool.toothbrush);
        Host.Run(0.5f);
        Assert.True(tool.transform.rotation == Quaternion.identity && !swipe.gameObject.activeSelf);
        Host.Frame();
        Assert.True(swipe.gameObject.activeSelf && !tool.gameObject.activeSelf && yelloTeethCheck.Counter == 0);
        Assert.Equal("Thats done.\n We need to administer an anasthesia so we can progress with the tooth extraction.", Objective);
        // Finishing the injection is expected to reveal the pliers and hide the injection and its
        // tube.
        swipe._Destroy();
        Assert.True(swipe.nextTool.activeSelf && !swipe.gameObject.activeSelf && !swipe.Tube.activeSelf);
        Assert.Equal("The gum seems to be numb now. Proceed to tooth extraction.", Objective);
    }

    /// <summary>
    /// Six teeth at x = 0, 10 and on to 50, each with a tool on top that holds one tool flag:
    /// plaque, filling, drill, pliers, water and yellow teeth in that order.
    /// </summary>
    [Fact]
    public void EachToolActsOnTheToothItOverlaps()
    {
        var parent = Make<RectTransform>("Tools");
        var yellow = Make<YellowToothCheck>("YellowTeeth");
        var teeth = new BoxCollider2D[6];
        var tools = new ToolDrage[6];
        for (int i = 0; i < 6; i++)
        {
            teeth[i] = Item(10 * i, 0, i == 5 ? yellow : null);
            tools[i] = Piece<ToolDrage>(parent, 10 * i);
            tools[i].OtherTag = "Tooth";
            tools[i].Particl = i == 4 ? SparkPrefab : Make("Dust");
        }
        tools[0].PlaqueTool = tools[1].Filling = tools[2].DrillTool = tools[3].Plass = tools[4].WaterTool = tools[5].YellowTeeth = true;
        tools[3].Tray = Hidden("Tray");
        var other = Item(100);
        (tools[3].Pointer, tools[3].TeethColiders) = (Make("Pointer"), new[] { other.gameObject });
        var cavity = teeth[2].gameObject.AddComponent<DisablProperties>();
        (cavity.ischeck, cavity.Next) = (true, Hidden("Next"));
        Make<Image>("Stain", teeth[5].gameObject.AddComponent<ChangeTag>());
        (yellow.Next, yellow.Previous) = (Make("Next", yellow, false), Make("Previous", yellow));
        Host.Frame();
        tools[3].OnUIDrag(Delta(0, 0));
        // Every tool touches its own tooth in the same frame, so each flag's effect is checked
        // apart from the others.
        for (int i = 0; i < 6; i++) tools[i].SendMessage("OnTriggerStay2D", teeth[i]);
        Host.Run(0.2f);
        Assert.False(other.enabled);
        tools[3].OnUIEndDrag(Delta(0, 0)); // the pliers let go after their grab
        Assert.True(other.enabled);

        // After 0.2 s the plaque and filling teeth are expected gone, the pliers holding tooth 3
        // with its collider off and their flag cleared, and the water tool to have made 10 sparks.
        Assert.False(teeth[0] || teeth[1] || teeth[3].enabled || tools[3].Plass);
        Assert.True(teeth[2] && teeth[3].transform.parent == tools[3].transform && tools[3].Tray.activeSelf && Spark.Made == 10);
        // The drilled tooth goes within a further 0.34 s, and the yellow tooth's next step only
        // after one more second, tagged BlackTooth.
        Host.Run(0.34f);
        Assert.True(!teeth[2] && cavity.Next.activeSelf && !yellow.Next.activeSelf);
        Host.Run(1);
        Assert.True(yellow.Next.activeSelf && !yellow.Previous.activeSelf && teeth[5].tag == "BlackTooth" && yelloTeethCheck.Counter == 1);
    }

    /// <summary>
    /// Each row gives the three dialogue flags and the objective those flags should produce; only
    /// scndCheck should invoke SkipFlow.
    /// </summary>
    [Theory]
    [InlineData(true, true, false, "Well Done. \n cavity is out now.")]
    [InlineData(false, true, true, "Great Going.\n The cavities are filled. Lets clean the teeth now.")]
    [InlineData(false, false, false, "The plaque is out now, \n we need to remove the cavities now.")]
    public void PointerCheckMovesOnOnceItsTeethAreGone(bool cavity, bool brush, bool second, string message)
    {
        var check = Make<PointerCheck>("Plaque");
        Make("Tooth", check);
        (check.DialogCehck, check.toothbrushDailog, check.scndCheck) = (cavity, brush, second);
        (check.Next, check.previous, check.NextArrows) = (Hidden("Next"), Make("Previous"), new[] { Hidden("Arrow") });
        int skips = 0;
        check.SkipFlow.AddListener(() => skips++);
        Host.Frame();
        // Destroys the only tooth, yet no objective may appear while PointerCheck.ischek is still
        // false.
        Object.Destroy(check.transform.GetChild(0).gameObject);
        Host.Run(1);
        Assert.Null(Objective);

        PointerCheck.ischek = true;
        // Once ischek is set, the message is expected within 0.56 s, the hand-over to Next 1.5 s
        // later, and SkipFlow half a second after that.
        Host.Run(0.56f);
        Assert.Equal(message, Objective);
        Host.Run(1.5f);
        Assert.True(check.Next.activeSelf && check.NextArrows[0].activeSelf && !check.previous.activeSelf && !check.gameObject.activeSelf && skips == 0);
        Host.Run(0.5f);
        Assert.Equal(second ? 1 : 0, skips);
    }

    /// <summary>
    /// Follows the new tooth from the tray into its place, then the brace and the rubber onto that
    /// spot.
    /// </summary>
    [Fact]
    public void X2_NewToothInPlaceThenBracesAndRubbers()
    {
        var pliers = Item(0);
        var canvas = Make<RectTransform>("Canvas");
        // The canvas is moved, yet Item places the tray at the world origin and the test later
        // moves it to x 13; within a second it is expected at x 12.
        canvas.position = new Vector3(5, 5, 0);
        var tray = Item(0, 0, canvas).gameObject.AddComponent<TrayTrigger>();
        var animator = tray.gameObject.AddComponent<Animator>();
        var tooth = Item(0).gameObject.AddComponent<NewTeethColider>();
        var spot = Item(3);
        var teeth = Item(9);
        var place = spot.gameObject.AddComponent<NewToothPlace>();
        var image = place.GetComponent<Image>();
        spot.isTrigger = true;
        image.enabled = teeth.enabled = false;
        // Gives the pliers three children, the new tooth one and the place two; the pliers' third
        // child is the old tooth that is expected to move into the tray.
        foreach (var parent in new Component[] { pliers, pliers, pliers, tooth, place, place }) Make("Part", parent);
        var oldTooth = pliers.transform.GetChild(2);
        var braces = Make<BracesTrayEmpty>("BraceTray");
        var rubbers = Make<RuberTrayEmpty>("RubberTray", null, false);
        var back = rubbers.gameObject.AddComponent<Animator>();
        rubbers.gameObject.AddComponent<TrayBackTrigger>();
        braces.transform.position = new Vector3(0, -5, 0);
        var brace = Piece<BracesDrag>(braces, 0, -5);
        var rubber = Piece<BracesRuberDrage>(rubbers, 0, -5);
        // Both are tilted by 30 degrees so that placing the rubber can be seen turning the rubber
        // and the teeth back to identity.
        teeth.transform.rotation = rubber.transform.rotation = Quaternion.Euler(0, 0, 30);
        brace.OtherTag = rubber.OtherTag = "Tooth";
        brace.Pointer = rubber.Pointer = Make("Pointer");
        (braces.ruberTray, braces.TeethsForCollider) = (rubbers.gameObject, new[] { spot.gameObject });
        (rubbers.Fade, rubbers.ItemToOff) = (Hidden("Fade"), new[] { Make("Tray") });
        tray.Next = tooth.gameObject;
        (place.Tray1, place.tool) = (braces.gameObject, pliers.gameObject);
        place.Colliderobject = rubbers.TeethStreat = new[] { teeth.gameObject };
        tooth.NewToothPlace = place.gameObject;
        // These start inactive and are switched on step by step by the flow under test.
        foreach (var hidden in new Component[] { tooth, place, braces }) hidden.gameObject.SetActive(false);
        Host.Frame();

        tray.transform.position = new Vector3(13, 0, 0);
        tray.SendMessage("OnTriggerEnter2D", pliers);
        Assert.True(oldTooth.parent == tray.transform && tray.GetComponent<AudioSource>().isPlaying && !animator.enabled && !tooth.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(tooth.gameObject.activeSelf);
        Assert.Equal(12, tray.transform.position.x, 3);

        tooth.SendMessage("OnTriggerEnter2D", pliers);
        Assert.True(tooth.transform.parent == pliers.transform && place.gameObject.activeSelf && tooth.GetComponent<AudioSource>().isPlaying);
        place.SendMessage("OnTriggerEnter2D", tooth.GetComponent<BoxCollider2D>());
        Assert.False(tooth.transform.GetChild(0).gameObject.activeSelf || spot.isTrigger || pliers.gameObject.activeSelf || image.enabled || !teeth.enabled || !braces.gameObject.activeSelf);
        Assert.Equal("New Tooth is in place.\n Lets get some braces in.", Objective);
        Host.Run(0.1f);
        Assert.True(image.enabled && !place.transform.GetChild(1).gameObject.activeSelf);

        // From (0, -5) the delta brings the piece to about (3.2, 0.2); the collision with the spot
        // at x 3 is expected to snap it to (3, 0, 0), parent it to the spot and switch off its
        // collider, its EventTrigger and the spot's collider.
        void DragOntoTheTooth(Component piece)
        {
            piece.SendMessage("OnUIDrag", Delta(3.2f, 5.2f));
            piece.SendMessage("OnCollisionEnter2D", new Collision2D(spot, Vector2.zero));
            Host.Frame();
            Assert.True(piece.transform.position == new Vector3(3, 0, 0) && piece.transform.parent == spot.transform);
            Assert.False(spot.enabled || piece.GetComponent<BoxCollider2D>().enabled || piece.GetComponent<EventTrigger>().enabled);
            Host.Frame();
        }
        DragOntoTheTooth(brace);
        // After the brace, the spot's collider is expected back on for the rubber, the rubber tray
        // shown, and Back not yet set on its animator.
        Assert.True(!brace.enabled && spot.enabled && rubbers.gameObject.activeSelf && !back.GetBool("Back"));
        Assert.Equal("Good Job.\n Now tie the braces with the rubbers", Objective);
        Host.Run(1);
        // Within a second the braces tray is expected to slide from (0, -5) to the origin.
        Assert.Equal(Vector3.zero, braces.transform.position);

        DragOntoTheTooth(rubber);
        // The rubber straightens at once; the teeth straighten and the tray item hides within the
        // next second.
        Assert.True(rubber.transform.rotation == Quaternion.identity && rubbers.Fade.activeSelf && rubbers.ItemToOff[0].activeSelf && back.GetBool("Back"));
        Host.Run(1);
        Assert.True(teeth.transform.rotation == Quaternion.identity && !rubbers.ItemToOff[0].activeSelf);
    }
}
