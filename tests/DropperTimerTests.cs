/*
 * Drives the dropper, blood test, weight machine, blood pressure, x-ray and emergency scripts
 * through simulated frames and clock time. The tests assert on active states, fills, positions,
 * playing sounds and logged messages. Each script is made by Wired and wired before use. Time is
 * then advanced with Host.Frame or Host.Run, and state is checked on both sides of a threshold,
 * such as 1.98 s and then 0.02 s more, to pin when a delayed step fires. Droper2Shadow.dropCount
 * is a static that the tests set before relying on it and read to count finished drops.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class DropperTimerTests : GameTest
{
    /// <summary>
    /// Makes T, named after its type, under a Panel inside a Module and wires it. The two parent
    /// levels let tests check that a finished script hides the Module through
    /// transform.parent.parent.
    /// </summary>
    static T Wired<T>() where T : Component
    {
        var script = Scenes.Make<T>(typeof(T).Name, Scenes.Make("Panel", Scenes.Make("Module").transform).transform);
        Scenes.Wire(script);
        return script;
    }

    /// <summary>
    /// Activates the object and gives it an AudioSource with a clip, so a Play by the script under
    /// test shows up in isPlaying.
    /// </summary>
    static AudioSource Sound(GameObject go)
    {
        go.SetActive(true);
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip();
        return source;
    }

    static Image Drop(Component parent) => Scenes.Make<Rigidbody2D>("Drop", parent).gameObject.AddComponent<Image>();

    [Fact]
    public void X3_DropperDropsFromItsShadow()
    {
        var shadow = Wired<Droper2Shadow>();
        shadow.gameObject.AddComponent<Image>();
        shadow.transform.position = Vector3.one;
        var sound = Sound(shadow.Dropersound);
        shadow.DropBtn.SetActive(true);
        var neighbour = Scenes.Make<EventTrigger>("Neighbour");
        var dropper = Scenes.Make<Droper2>("Droper", null, false);
        foreach (var parent in new Component[] { neighbour, neighbour, dropper, dropper }) Scenes.Make("Part", parent);
        var drop = Drop(dropper);
        dropper.Shadow = shadow.gameObject;
        dropper.nabrDroper = neighbour.gameObject;
        Scenes.Wire(dropper);
        dropper.hand.SetActive(true);
        dropper.gameObject.SetActive(true);
        var collider = dropper.gameObject.AddComponent<BoxCollider2D>();
        // These are statics, so they are set here to keep the outcome from depending on an earlier
        // test.
        Droper2Shadow.dropCount = 3;
        Droper2.isPoint = false;
        Assert.False(shadow.gameObject.activeSelf);
        Host.Frame();
        // From the origin, a delta of (10, 5) should move the dropper to exactly (10, 5). It
        // should also disable the neighbour's trigger and hide the neighbour's second part and the
        // hand.
        dropper.OnUIDrag(new PointerEventData { delta = new Vector2(10, 5) });
        Assert.False(dropper.transform.position != new Vector3(10, 5) || neighbour.enabled || neighbour.transform.GetChild(1).gameObject.activeSelf || dropper.hand.activeSelf);
        Host.Frame();
        dropper.OnUIEndDrag(new PointerEventData());
        Assert.False(shadow.DropBtn.activeSelf || Droper2Shadow.dropCount > 0 || neighbour.enabled);
        // Order matters here: the neighbour is re-enabled, the shadow and its image are hidden,
        // the drop button is shown and the shadow's sound plays only after an exit, an end of drag
        // and then an enter.
        shadow.SendMessage("OnTriggerExit2D", collider);
        dropper.OnUIEndDrag(new PointerEventData());
        shadow.SendMessage("OnTriggerEnter2D", collider);
        Assert.False(!neighbour.enabled || shadow.GetComponent<Image>().enabled || shadow.gameObject.activeSelf || !shadow.DropBtn.activeSelf || !sound.isPlaying);
        Host.Run(1.02f);
        Assert.Equal(Vector3.one, dropper.transform.position);
        sound = Sound(dropper.gameObject);
        dropper.WaterDrop();
        // 1.7 s after WaterDrop the drop is empty, the spark is shown and the sound is playing,
        // while dropCount is still 0. By 2.6 s in all, dropCount is 1.
        Host.Run(1.7f);
        Assert.True(drop.fillAmount == 0 && dropper.DroperSpark.activeSelf && sound.isPlaying && Droper2Shadow.dropCount == 0);
        Host.Run(0.9f);
        Assert.Equal(1, Droper2Shadow.dropCount);
        Object.Instantiate(dropper, Vector3.right, Quaternion.identity); // a second dropper starts later
        // Host.Run sits in the loop's increment, so each of the four WaterDrop calls gets the 2.6
        // s that was shown to be enough to count one drop.
        for (int i = 0; i < 4; i++, Host.Run(2.6f)) dropper.WaterDrop();
        Assert.True(dropper.rotateButton.activeSelf && dropper.transform.position == Vector3.zero);
        var own = shadow.transform.GetChild(0).gameObject; // a shadow dropping from its own child
        own.AddComponent<Rigidbody2D>();
        own.AddComponent<Image>();
        shadow.gameObject.SetActive(true);
        own.transform.position = Vector3.up;
        shadow.WaterDrop();
        Host.Run(2);
        Assert.Equal(Vector3.up, own.transform.position);
    }

    [Fact]
    public void X3_SDroperDropShowsTheBloodTest()
    {
        var target = Scenes.Make<SDroper>("SDroper");
        var drop = Drop(target);
        drop.gameObject.AddComponent<Waterdrop>();
        drop.fillAmount = 0;
        Scenes.Wire(target);
        target.gameObject.AddComponent<Image>();
        var sound = Sound(target.DroperSound);
        var dropper = Scenes.Make<EventTrigger>("Droper");
        var test = Wired<BloodTest>();
        var tube = test.Tube.AddComponent<Animator>();
        test.Bar.fillAmount = 0;
        Droper2Shadow.dropCount = 1;
        Host.Frame();
        drop.transform.position = Vector3.one;
        Host.Frame();
        Assert.Equal(Vector3.zero, drop.transform.position);
        target.SendMessage("OnTriggerEnter2D", dropper.gameObject.AddComponent<BoxCollider2D>());
        Host.Run(5.5f);
        Assert.True(drop.fillAmount is > 0.45f and < 0.55f); // a tenth per second
        drop.transform.position = Vector3.one;
        // 5.5 + 6.75 = 12.25 s after the trigger, the drop still sits where it was moved. By 12.35
        // s the SDroper is hidden, the Droper trigger is disabled, the drop is back at the origin,
        // the count has risen from 1 to 2 and the blood test button is shown.
        Host.Run(6.75f);
        Assert.True(dropper.enabled && drop.transform.position == Vector3.one && !test.button.activeSelf && !target.GetComponent<Image>().enabled && sound.isPlaying);
        Host.Run(0.1f);
        Assert.False(target.gameObject.activeSelf || dropper.enabled || drop.transform.position != Vector3.zero);
        Assert.True(target.DroperSpark.activeSelf && Droper2Shadow.dropCount == 2 && test.button.activeSelf);
        test.button.SetActive(false);
        // Releasing after a 6 s hold stops the tube and shows the hand without completing. A 6.1 s
        // hold completes the test, and the fade follows exactly 2 s later.
        test.Pointer_Down();
        Host.Run(6);
        test.Pointer_Up();
        Assert.True(!tube.enabled && test.hand.activeSelf && !test.button.activeSelf);
        test.Pointer_Down();
        Assert.True(tube.enabled && !test.hand.activeSelf);
        Host.Run(6.1f);
        test.Pointer_Up();
        Assert.Equal("<color=green>Test Completed</color>", test.noteText.text);
        Host.Run(1.98f);
        Assert.False(test.fade.activeSelf);
        Host.Run(0.02f);
        Assert.True(test.fade.activeSelf && !test.transform.parent.parent.gameObject.activeSelf);
    }

    [Fact]
    public void X4_WeightMachineWeighsWhileHeld()
    {
        var machine = Wired<WeightMachine>();
        var animator = machine.gameObject.AddComponent<Animator>();
        // A release before any press shows the hand and stops the animator. After the animation
        // trigger, a release shows the reading instead, with the fade panel 2 s later.
        machine.Pointer_Up();
        Assert.True(!animator.enabled && machine.Hand.activeSelf);
        machine.Pointer_Down();
        Assert.True(animator.enabled && !machine.Hand.activeSelf);
        machine.Animation_Triiger();
        machine.Pointer_Up();
        Assert.Equal((" 105 KG", false), (machine.Notification.text, machine.Hand.activeSelf));
        Host.Run(1.98f);
        Assert.False(machine.fadePanel.activeSelf);
        Host.Run(0.02f);
        Assert.True(machine.fadePanel.activeSelf);
    }

    [Fact]
    public void X4_BloodPressureGivesItsReading()
    {
        var pressure = Wired<bloodpresure>();
        var text = pressure.Notification_Txt;
        var animator = text.gameObject.AddComponent<Animator>();
        animator.enabled = false;
        pressure.RedBar.SetActive(true);
        pressure.RedBar.transform.localScale = new Vector3(1, 6.4f, 1);
        pressure.Limit = 2;
        pressure.UpState();
        // From 6.4, the first 1.02 s after UpState leaves the bar at 6.1. Each following DownState
        // raises it by 2 within 1.02 s, to 8.1 and then 10.1, where a further DownState leaves it
        // unchanged. The hand is expected only in the first pass.
        foreach (float height in new[] { 6.1f, 8.1f, 10.1f, 10.1f })
        {
            Assert.Equal(height == 6.1f, pressure.Hand.activeSelf);
            Host.Run(1.02f);
            Assert.Equal(height, pressure.RedBar.transform.localScale.y, 0.001f);
            pressure.DownState();
        }
        // A new UpState brings the bar to 8.1 within 1.98 s, but the reading and its animator, at
        // speed 0.4, appear only at the 2 s mark. The fade and the hidden Module follow 4 s later.
        pressure.UpState();
        Host.Run(1.98f);
        Assert.Equal((8.1f, ""), (pressure.RedBar.transform.localScale.y, text.text));
        Host.Run(0.02f);
        Assert.Equal((" H : 135 L : 91", true, 0.4f), (text.text, animator.enabled, animator.speed));
        Host.Run(3.98f);
        Assert.False(pressure.fade.activeSelf);
        Host.Run(0.02f);
        Assert.True(pressure.fade.activeSelf && !pressure.transform.parent.parent.gameObject.activeSelf);
    }

    [Fact]
    public void X4_XrayImageMovesWithinLimits()
    {
        var xray = Wired<xRay>();
        var animator = xray.gameObject.AddComponent<Animator>();
        var image = xray.xImage.AddComponent<RectTransform>();
        image.position = Vector3.up * 100;
        xray.speed = 100;
        // Rows are (button name, seconds, expected x, expected y), and an empty name means a
        // release. At speed 100 from y = 100, 1 s of isRight gives 200 and a release holds it
        // there. 2 s more reach only 300, 4 s of isLeft stop at 0 rather than -100, 16 s of isUp
        // stop x at 1500, and 12 s of isDown stop at 400 rather than 300, so both axes are
        // clamped.
        foreach (var (button, seconds, x, y) in new[] { ("isRight", 1, 0, 200), ("", 1, 0, 200), ("isRight", 2, 0, 300), ("isLeft", 4, 0, 0), ("isUp", 16, 1500, 0), ("isDown", 12, 400, 0) })
        {
            if (button == "") xray.Pointer_Up();
            else xray.Pointer_Down(Scenes.Make(button));
            Host.Run(seconds);
            Assert.Equal(new Vector3(x, y), image.position);
        }
        Assert.False(animator.enabled);
    }

    [Fact]
    public void X4_EmergencyAndTimmingFailTheLevel()
    {
        var game = StartGameplay(0);
        game.ObjectiveOK();
        var timer = Wired<timming>();
        var heart = Wired<emergency>();
        var pulse = heart.gameObject.AddComponent<Animator>();
        var fill = heart.heart.AddComponent<Image>();
        heart.heart.SetActive(true);
        heart.car.SetActive(true);
        // The first StartDeceleration comes while the object is inactive, and the second 0.1 s
        // after it is activated. 0.1 s after that, the heart fill should be half and the timer
        // slider 99.8.
        heart.gameObject.SetActive(false);
        var siren = Sound(heart.Esound);
        siren.Play();
        heart.StartDeceleration(true);
        heart.gameObject.SetActive(true);
        Host.Run(0.1f);
        heart.StartDeceleration(true);
        Host.Run(0.1f);
        Assert.Equal(0.5f, fill.fillAmount, 0.001f);
        Assert.Equal(99.8f, timer.TimeSlider.value, 0.001f);
        // The failure panel should appear between 0.16 s and 0.2 s after ButtonPress. 3 s later
        // the Panel, the car and the siren are off, and LevelFailed has been logged once.
        heart.ButtonPress();
        Host.Run(0.16f);
        Assert.False(game.levelFailedPanel.activeSelf);
        Host.Run(0.04f);
        Assert.True(game.levelFailedPanel.activeSelf && !pulse.enabled);
        Host.Run(3);
        Assert.False(heart.transform.parent.gameObject.activeSelf || heart.car.activeSelf || siren.isPlaying);
        Assert.Equal(1, Host.Logged("LevelFailed"));
        Time.timeScale = 1; // LevelFailed froze time
        timer.TimeToAssign(1.05f);
        Host.Run(0.1f);
        Assert.Equal(1, Host.Logged("Time Over"));
    }
}
