/*
 * Drives the blood-group and blood-pressure steps of a running level. Each test builds its
 * module's objects by hand with Scenes.Make and Part, links them with Scenes.Wire, and enables the
 * module. It then fakes contacts and clicks through SendMessage and Host.Pointer, moves time on
 * with Host.Frame and Host.Run, and asserts on message text, slider values, toggles, module
 * switches and the values stored in PlayerPrefsManager. The delays used are the ones the
 * assertions need, so changing a timing in the game means changing these Run calls too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class BloodTests : GameTest
{
    /// <summary>The heat-stroke level, running, with this module added to its type's (hidden) object.</summary>
    static T AddModule<T>(Modules type) where T : ModuleParent
    {
        // Level 4 is started and its objective acknowledged before the module is attached.
        // moduleType is indexed from zero while the Modules values are taken one higher, so for
        // example BLOODTEST picks slot (int)BLOODTEST - 1.
        StartGameplay(4).ObjectiveOK();
        return ModulesManager.instance.moduleType[(int)type - 1].AddComponent<T>();
    }

    /// <summary>
    /// Returns the collider of a new child object; each extra type in more is added to that same
    /// object, so with no extra types the part is only a collider.
    /// </summary>
    static BoxCollider2D Part(string name, Component parent, params System.Type[] more)
    {
        var part = Scenes.Make<BoxCollider2D>(name, parent);
        foreach (var type in more) part.gameObject.AddComponent(type);
        return part;
    }

    /// <summary>
    /// Walks the whole blood test in order: inject into the arm, fill the syringe at the flask,
    /// drop with the dropper, fill the slider, then pick and check the group.
    /// </summary>
    [Fact]
    public void D6_BloodIsDrawnDroppedRecordedColouredAndTheGroupPicked()
    {
        var blood = AddModule<BloodGroupManager>(Modules.BLOODTEST);
        blood.instructions = new[] { "Inject", "Fill", "Drop", "Pick" };
        blood.animations = blood.instructions.Select(hint => Scenes.Make(hint, blood)).ToArray();
        // Only index 5 is given a colour, and the test pins the random pick to 5 further down, so
        // the flask is expected to turn red; one toggle is made per colour, eight in all.
        blood.bloodColors = new Color[8];
        blood.bloodColors[5] = Color.red;
        blood.totalBloodTypes = blood.bloodColors.Select(color => Scenes.Make<Toggle>("Type", blood)).ToArray();
        (blood.sliderFillSpeed, blood.colorLerpSpeed) = (50, 10);
        blood.recordButton = Scenes.Make<Button>("RecordButton", blood);
        var syringe = Part("Injection", blood, typeof(MoveWithMouse), typeof(Animator));
        var dropper = Part("Dropper", blood, typeof(MoveWithMouse), typeof(Image));
        (blood.Injection, blood.Dropper) = (syringe.gameObject, dropper.gameObject);
        // Starts off so that the assertion after the fill can show the module switching raycasts
        // back on for the dropper.
        dropper.GetComponent<Image>().raycastTarget = false;
        var hand = Part("Arm", blood, typeof(BloodHand)).GetComponent<BloodHand>();
        var flask = Part("Flask", blood, typeof(Flask)).GetComponent<Flask>();
        Scenes.Wire(hand);
        Scenes.Wire(flask);
        Scenes.Wire(syringe.gameObject.AddComponent<CheckInjectionFilled>(), hand);
        (hand.injectionPosition.position, flask.injectionPosition.position) = (Vector3.right, Vector3.up);
        (blood.flask, blood.drop) = (flask.gameObject, flask.greenDrop.gameObject);
        // Kinematic until the drop step, where the test expects the module to make it fall
        // (isKinematic false).
        blood.drop.AddComponent<Rigidbody2D>().isKinematic = true;
        // The name matches the Blood part made under the flask just below, which is the object the
        // drop is later sent into.
        blood.drop.AddComponent<DestroyOnContact>().contactObjectName = "Blood";
        var bloodInFlask = Part("Blood", flask);
        blood.blood = bloodInFlask.gameObject;
        // Both colliders start disabled so the later asserts can show the module enabling the
        // flask collider after the injection and the blood collider after the fill.
        bloodInFlask.enabled = flask.GetComponent<BoxCollider2D>().enabled = false;
        Scenes.Wire(blood);
        HeatStrokeScene.instance.EnableBloodTest();
        Host.Frame();
        string Message() => blood.messageText.text;

        Assert.Equal("Inject", Message());
        // Contact is faked by sending the trigger message directly; the arm is expected to hide
        // the first hint, switch off both colliders, snap the syringe to its injectionPosition
        // (Vector3.right) and set the fill bool.
        hand.SendMessage("OnTriggerEnter2D", syringe);
        Assert.False(blood.animations[0].activeSelf || hand.GetComponent<BoxCollider2D>().enabled || syringe.enabled);
        Assert.True(syringe.transform.position == Vector3.right && syringe.GetComponent<Animator>().GetBool("fillinjection"));

        syringe.gameObject.SendMessage("InsertInjection");
        Assert.Equal("Fill", Message());
        Assert.True(flask.GetComponent<BoxCollider2D>().enabled && syringe.enabled);

        flask.SendMessage("OnTriggerEnter2D", syringe);
        Assert.True(syringe.transform.position == Vector3.up && flask.bloodDrop.gameObject.activeSelf);
        // Two seconds later the syringe is expected back at the origin, with the message moved on
        // to Drop.
        Host.Run(2);
        Assert.Equal(("Drop", Vector3.zero), (Message(), syringe.transform.position));
        Assert.True(bloodInFlask.enabled && dropper.GetComponent<Image>().raycastTarget);

        flask.SendMessage("OnTriggerEnter2D", dropper);
        Assert.True(blood.drop.activeSelf && !blood.drop.GetComponent<Rigidbody2D>().isKinematic && dropper.transform.position == Vector3.up);

        blood.drop.SendMessage("OnTriggerEnter2D", bloodInFlask);
        var slider = SliderAndMessageManager.instance.fillSlider;
        // With sliderFillSpeed 50, one second of filling is expected to bring the slider to 50.
        Host.Run(1);
        Assert.Equal(50, slider.value);
        blood.Record(false); // let go before full
        Host.Run(1);
        Assert.Equal((0f, false), (slider.value, slider.gameObject.activeSelf));
        blood.Record(true);
        BloodGroupManager.currentBloodIndex = 5; // pin the random pick
        blood.UpdateBloodTypeEnum();
        // At 2.1 seconds the group is not yet applied but the record button is already hidden;
        // index 5 is expected to give ONegative as the stored group and red from bloodColors[5] as
        // the flask colour.
        Host.Run(2.1f);
        Assert.False(blood.totalBloodTypes[5].isOn || blood.recordButton.gameObject.activeSelf);
        Host.Run(2); // the group is applied once, as the fade ends
        Assert.True(blood.totalBloodTypes[5].isOn);
        Assert.DoesNotContain(blood.totalBloodTypes, toggle => toggle.interactable);
        Assert.Equal(("ONegative", Color.red, "Pick", false), (PlayerPrefsManager.BloodGroup, blood.flaskImage.color, Message(), slider.gameObject.activeSelf));
        // The switch to the pressure module is expected between 2.9 and 3.1 seconds after those
        // checks.
        Host.Run(2.9f);
        Assert.Equal("BLOODTEST", ModulesManager.instance.activeModule.name);
        Host.Run(0.2f);
        Assert.Equal("BLOODPRESSURE", ModulesManager.instance.activeModule.name);

        var text = blood.bloodTypeText;
        // With index 7 pinned earlier, choosing 4 does not match, so the text reads Select Again
        // in red; choosing 5 after the pick at 5 reads O Negative in white.
        blood.UpdateBloodType(4);
        Assert.Equal(("Select Again", Color.red), (text.text, text.color));
        blood.UpdateBloodType(5);
        Assert.Equal(("O Negative", Color.white), (text.text, text.color));
        BloodGroupManager.currentBloodIndex = 7;
        blood.UpdateBloodTypeEnum();
        blood.UpdateBloodType(7);
        Assert.Equal("AB Negative", text.text);
    }

    /// <summary>
    /// Pumps the cuff, checks the reading and its leak, then reads the pressure once it passes 110.
    /// </summary>
    [Fact]
    public void D7_BloodPressureIsPumpedLeaksAndReadAt110()
    {
        var pressure = AddModule<BloodPressureManager>(Modules.BLOODPRESSURE);
        (pressure.instructions, pressure.incrementBy) = (new[] { "Pump" }, 250);
        pressure.animations = new[] { Scenes.Make("Hint", pressure) };
        var button = pressure.bloodPressureButton = Scenes.Make<Button>("PumpButton", pressure);
        button.onClick.AddListener(pressure.CalculateBloodPressure);
        Scenes.Wire(pressure);
        var slider = pressure.slider;
        slider.maxValue = 200;
        // Sends a click through the pointer path, so Button.OnPointerClick invokes onClick only
        // while interactable, then runs a frame so the press is handled.
        void Press() { Host.Pointer(button.gameObject, EventTriggerType.PointerClick, new PointerEventData()); Host.Frame(); }

        HeatStrokeScene.instance.EnableBloodPressureModule();
        Assert.Equal("Pump", pressure.messageText.text);
        Host.Run(2);
        Press(); // still locked
        Press();
        Assert.Equal(40, slider.value, 2);
        // A third press straight after adds nothing, and the reading holds at 40 for a second,
        // then leaks to just under 20 over ten more seconds.
        Press();
        Host.Run(1);
        Assert.Equal(40, slider.value, 2);
        Host.Run(10);
        Assert.InRange(slider.value, 19.8f, 20);

        while (slider.value < 110) Press();
        // Below 110 no reading is shown; the next press pushes it past 110, after which the button
        // and hint are expected off and the text built from the stored high and low values.
        Assert.Equal("", pressure.calculatedBloodPressure.text);
        Press();
        Assert.False(button.interactable || pressure.animations[0].activeSelf);
        int high = PlayerPrefsManager.BloodPressureHigh, low = PlayerPrefsManager.BloodPressureLow;
        Assert.Equal($"H: {high} L: {low}", pressure.calculatedBloodPressure.text);
        Assert.InRange(high, 120, 134);
        Assert.InRange(low, 75, 89);
        // Once the reading is taken the report is expected to lock the gender choice and to open
        // ten seconds later.
        Assert.False(ReportManager.instance.genderDropDown.interactable);
        Host.Run(10);
        Assert.True(ReportManager.instance.report.activeSelf);
    }
}
