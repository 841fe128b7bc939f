/*
 * Drives a blood-pressure pump. Each button press gives a slider a one-frame boost, the slider
 * slowly sinks while above decrementAt, and a press made once it has reached 110 ends the step
 * with random readings. Update applies both the boost and the decay, while CalculateBloodPressure
 * only sets the size of the boost. The result is shown, saved to PlayerPrefsManager and reported
 * to HeatStrokeScene after a delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodPressureManager : ModuleParent
{
    public static BloodPressureManager instance;

    [Header("----Tweens-------")]
    public GameObject[] animations;

    [Header("----Instructions-------")]
    public string[] instructions;
    private int instructionIndex;

    public float incrementBy = 40;
    public float decrementSpeed = 5;
    float incrementValue;

    bool canIncrementValue;
    bool canDecrementValue;
    public float decrementAt = 20;
    bool buttonClicked;
    bool firstPress;

    public Slider slider;
    [HideInInspector]
    public bool isBloodPressureCalculated;
    int highBloodPressure;
    int lowBloodPressure;
    int showBloodPressureHowManyTimes;

    public Button bloodPressureButton;
    public GameObject message;
    public Text messageText;
    public Text calculatedBloodPressure;

    private void Awake()
    {
        MakeSingleton();
        bloodPressureButton.interactable = false;
        firstPress = true;
        instructionIndex = 0;
        showBloodPressureHowManyTimes = 1;
        canIncrementValue = false;
        canDecrementValue = true;
        messageText.text = instructions[instructionIndex];
        message.SetActive(true);
    }

    void Start ()
    {
        Invoke("MakeButtonInteractable", 2.0f);
    }

    void MakeButtonInteractable()
    {
        bloodPressureButton.interactable = true;
    }

    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update ()
    {
        UpdateSliderValue();
    }

    void UpdateSliderValue()
    {
        // Decay starts only after the first press has been applied, and it stops once the value
        // drops below decrementAt or the result is in.
        if (slider.value >= decrementAt && slider.value >= slider.minValue && buttonClicked && canDecrementValue)
        {
            slider.value -= decrementSpeed * Time.deltaTime;
        }

        // incrementValue is non-zero for a single frame, because the block below zeroes it right
        // after use. E.g. the first press gives 40 * 8 = 320, which adds about 5.3 at 60 fps;
        // later presses add about 0.67.
        slider.value += incrementValue * Time.deltaTime;
        
        if (incrementValue > 0 && !buttonClicked)
        {
            buttonClicked = true;
            incrementValue = 0;
        }

    }

    public void CalculateBloodPressure()
    {
        buttonClicked = false;

        if (!buttonClicked)
        {
            if (firstPress)
            {
                incrementValue = incrementBy*8;
                firstPress = false;
            }
            else
            {
                incrementValue = incrementBy;
            }
                        
        }

        // Checked before this press's boost is applied in Update, so the finishing press is one
        // made while the slider already reads 110 or more.
        if (slider.value >= 110)
        {
            BloodPressureCalculated();
        }
    }

    void BloodPressureCalculated()
    {
        bloodPressureButton.interactable = false;
        canDecrementValue = false;
        // Integer Random.Range excludes the upper bound, so high is 120 to 134 and low is 75 to
        // 89.
        highBloodPressure = Random.Range(120, 135);
        lowBloodPressure = Random.Range(75, 90);

        ReportManager.instance.SetAllFieldsUnInteractable();

        calculatedBloodPressure.text = "H: "  + highBloodPressure + " L: " + lowBloodPressure;

        foreach (GameObject animation in animations)
        {
            animation.SetActive(false);
        }

        isBloodPressureCalculated = true;
        PlayerPrefsManager.BloodPressureLow = lowBloodPressure;
        PlayerPrefsManager.BloodPressureHigh = highBloodPressure;

        Invoke("EnableLevelCompleteDilogue", 3.0f);
    }

    void EnableLevelCompleteDilogue()
    {
        HeatStrokeScene.instance.BloodPressureCalculationSuccessful();
    }

}
