/*
 * Exercises the UI Extensions example scenes and two image effects. StartExample builds a scroll
 * view with a ScrollPositionController and a cell on its first child, wires the example scene to
 * the view, runs one frame and expects 20 data items. Shown and Messages then read the active
 * cells' texts, which are compared with the Cell n strings from Cells. The other tests press the
 * options, pagination and cooldown controls, and read the effects' materials after one render.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using UnityStandardAssets.ImageEffects;
using UnityStandIn;
using Xunit;

public class ExampleEffectTests : GameTest
{
    static void Click(Component target) => Host.Pointer(target.gameObject, EventTriggerType.PointerClick, new PointerEventData());

    /// <summary>An example scene, its scroll view and a hidden cell prefab, started.</summary>
    static TView StartExample<TScene, TView, TCell>() where TScene : Component where TView : Component where TCell : Component
    {
        TView view = null;
        Host.Build(() =>
        {
            view = Scenes.Make<TView>("ScrollView");
            Scenes.Wire(view, view.gameObject.AddComponent<ScrollPositionController>(), view.transform);
            var cell = view.transform.GetChild(0).gameObject.AddComponent<TCell>();
            Scenes.Wire(cell, Scenes.Make<Text>("Message", cell), Scenes.Make<Button>("Button", cell));
            Scenes.Wire(Scenes.Make<TScene>("Scene"), view);
        });
        Host.Frame();
        Assert.Equal(20, view.GetComponent<ScrollPositionController>().DataCount);
        return view;
    }

    /// <summary>
    /// Returns active children in sibling order, which leaves out any inactive cell.
    /// </summary>
    static Transform[] Shown(Component view) =>
        Enumerable.Range(0, view.transform.childCount).Select(view.transform.GetChild).Where(cell => cell.gameObject.activeSelf).ToArray();

    static string[] Messages(Component view) => Shown(view).Select(cell => cell.GetChild(0).GetComponent<Text>().text).ToArray();

    /// <summary>
    /// Cells(17, 19) gives Cell 17, Cell 18 and Cell 19, since the count is last - first + 1.
    /// </summary>
    static string[] Cells(int first, int last) => Enumerable.Range(first, last - first + 1).Select(i => "Cell " + i).ToArray();

    [Fact]
    public void E1_ExampleScrollViewShowsTwentyCellsAndFollowsThePosition()
    {
        var view = StartExample<Example01Scene, Example01ScrollView, Example01ScrollViewCell>();
        Assert.Equal(Cells(0, 2), Messages(view));

        // Scrolling to the last of the 20 items over 0.4 s should leave cells 17 to 19 shown.
        view.GetComponent<ScrollPositionController>().ScrollTo(19, 0.4f);
        Host.Run(0.4f);
        Assert.Equal(Cells(17, 19), Messages(view));
    }

    [Fact]
    public void E1_PressedCellIsSelectedAndScrolledTo()
    {
        foreach (var view in new Component[] {
            StartExample<Example02Scene, Example02ScrollView, Example02ScrollViewCell>(),
            StartExample<Example03Scene, Example03ScrollView, Example03ScrollViewCell>() })
        {
            // Clicks the Button, the second child, of the third shown cell. The selection is then
            // read from the private context field through reflection and dynamic, and cells 0 to 4
            // should be shown.
            Click(Shown(view)[2].GetChild(1));
            Host.Run(0.4f);
            dynamic context = view.GetType().GetField("context", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
            Assert.Equal(2, (int)context.SelectedIndex);
            Assert.Equal(Cells(0, 4), Messages(view));
        }
    }

    [Fact]
    public void E1_MagicButtonOpensTheAwesomeMenuAndPaginationGoesToItsPage()
    {
        var options = Scenes.Make<OptionsMenu>("OptionsMenu");
        var awesome = Scenes.Make<AwesomeMenu>("AwesomeMenu", null, false);
        var page = Scenes.Make<PaginationScript>("Page");
        Scenes.Wire(options);
        Scenes.Wire(awesome);
        Scenes.Wire(page);
        options.Slider.value = 0.5f;
        options.OnMagicButtonPressed();
        Assert.True(awesome.gameObject.activeSelf);
        Assert.Equal(new Color32(64, 98, 17, 255), (Color32)awesome.Background.color);
        Assert.Equal($"This menu is {0.5f:P} awesome", awesome.Title.text);
        // Hide is static and should hide the shown menu instance.
        AwesomeMenu.Hide();
        Assert.False(awesome.gameObject.activeSelf);

        page.Page = 3;
        Click(page);
        // A pagination script with no wiring is clicked too. It must leave page 3 and must not
        // throw, since GameTest fails on recorded script errors.
        Click(Scenes.Make<PaginationScript>("Unlinked"));
        Assert.Equal(3, page.hss.CurrentPage);
    }

    [Fact]
    public void E1_CooldownMaskCutsOffTheElapsedShare()
    {
        var effect = Scenes.Make<CooldownEffect_SAUIM>("Effect");
        effect.cooldown = Scenes.Make<CooldownButton>("Cooldown");
        effect.cooldown.CooldownTimeout = 4;
        var mask = effect.GetComponent<SoftMaskScript>();
        // A press starts the 4 s cooldown. After 2 s the mask cut-off should be 2 / 4 = 0.5, and
        // after 5 s in all it stays at 1.
        Host.Pointer(effect.cooldown.gameObject, EventTriggerType.PointerDown, new PointerEventData());
        Host.Run(2);
        Assert.Equal(0.5f, mask.CutOff, 0.01f);
        Host.Run(3);
        Assert.Equal(1, mask.CutOff);

        Scenes.Make<CooldownEffect_SAUIM>("Unassigned");
        Host.Frame();
        Assert.Equal(1, Host.Logged("Missing Cooldown Button assignment"));
        Host.Errors.Clear(); // Update then fails on it each frame, as in Unity.
    }

    [Fact]
    public void E2_TwirlAndVortexDrawTheSourceThroughTheirDistortion()
    {
        var camera = Scenes.Make<Camera>("Camera");
        var twirl = camera.gameObject.AddComponent<Twirl>();
        var vortex = camera.gameObject.AddComponent<Vortex>();
        twirl.center = new Vector2(0.2f, 0.7f);
        Host.Render(camera, new RenderTexture(8, 8, 0) { name = "Source" }, new RenderTexture(8, 8, 0) { name = "Destination" });

        var material = typeof(ImageEffectBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic);
        var twirled = (Material)material.GetValue(twirl);
        // Twirl's angle should be 50 degrees in radians, and its _CenterRadius should pack the set
        // centre with radius 0.3. Vortex, left unset, packs centre 0.5 and radius 0.4.
        Assert.Equal(50 * Mathf.Deg2Rad, twirled.GetFloat("_Angle"), 0.0001f);
        Assert.Equal(new Vector4(0.2f, 0.7f, 0.3f, 0.3f), twirled.GetVector("_CenterRadius"));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), ((Material)material.GetValue(vortex)).GetVector("_CenterRadius"));
        // One blit per effect, from Source to Destination.
        Assert.Equal(2, Host.Logged("Graphics.Blit: Source -> Destination"));
    }
}
