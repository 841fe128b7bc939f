/*
 * Runs a blood-typing step. The player drags an injection and a dropper between the hand, the
 * flask and the blood, a slider fills, and the flask image fades to the colour for the group in
 * currentBloodIndex. The matching toggle and group name are then saved. An instruction text and a
 * hint object advance together through the instructions and animations arrays. Record starts a
 * coroutine that fills the slider, and that coroutine hands over to a second one that blends the
 * colour. The flags isBloodTypeRecorded and isBloodGroupMeasured tell each stage how far the
 * sequence has got.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BloodGroupManager : ModuleParent
{
    public static BloodGroupManager instance;

    [Header("----Colors-------")]
    public Color[] bloodColors;
    /// <summary>
    /// Slider units added per second while recording; e.g. 20 with a maxValue of 100 fills the
    /// slider in about 5 seconds.
    /// </summary>
    public float sliderFillSpeed;
    /// <summary>
    /// Used as the Lerp factor per second, so the flask colour eases toward the target instead of
    /// moving at a constant rate.
    /// </summary>
    public float colorLerpSpeed;

    [Header("----Tweens-------")]
    public GameObject[] animations;
    [HideInInspector]
    public int animationIndex;

    [Header("----Instructions-------")]
    public string[] instructions;

    public Animator bloodFlaskAnimator;
    public GameObject Injection;
    public GameObject Dropper;
    public GameObject drop;
    public GameObject hand;

    public GameObject flask;
    public GameObject blood;
    public Image flaskImage;

    /// <summary>
    /// Captured in Awake, before anything moves the tools; ResetPositions puts them back here.
    /// </summary>
    Vector3 orignalInjectionPos;
    Vector3 orignalDropperPos;
    Quaternion orignalInjectionRotation;
    Quaternion orignalDropperRotation;

    public GameObject message;
    public Text messageText;

    public ToggleGroup bloodTypes;
    public Toggle[] totalBloodTypes;

    public Text bloodTypeText;
    public Button recordButton;
    Slider fillSlider;
    /// <summary>
    /// Static, so DestroyOnContact can set it before recording starts.
    /// </summary>
    public static int currentBloodIndex;

    /// <summary>
    /// Set by DestroyOnContact once a group has been picked; until then SetCurrentBloodType does
    /// nothing.
    /// </summary>
    public bool enableRecording;
    bool isCalculating;
    bool isBloodTypeRecorded;
    /// <summary>
    /// isBloodTypeRecorded turns true when the slider fills, and isBloodGroupMeasured turns true
    /// when the flask colour reaches its target, which ends ChangeColorRoutine.
    /// </summary>
    bool isBloodGroupMeasured;
    bool enableRecordButton;
    BloodType bloodType;

    private void Awake()
    {
        // Only the first instance registers; a later copy still runs but cannot be reached through
        // instance.
        if (instance == null)
        {
            instance = this;
        }

        animationIndex = 0;

        enableRecordButton = false;
        isBloodGroupMeasured = false;
        isBloodTypeRecorded = false;
        isCalculating = false;

        orignalInjectionPos = Injection.transform.position;
        orignalDropperPos = Dropper.transform.position;
        orignalInjectionRotation = Injection.transform.rotation;
        orignalDropperRotation = Dropper.transform.rotation;
    }

    void Start ()
    {
        SetMessageText(instructions[animationIndex]);
        message.SetActive(true);

        // fillSlider stays null until this runs, so the coroutines and RecordingComplete need
        // Start to have happened first.
        fillSlider = SliderAndMessageManager.instance.fillSlider;
    }

    void Update () { }

    public void ResetPositions()
    {
        Injection.transform.position = orignalInjectionPos;
        Dropper.transform.position = orignalDropperPos;

        Injection.transform.rotation = orignalInjectionRotation;
        Dropper.transform.rotation = orignalDropperRotation;
    }

    public void SetMessageText(string text)
    {
        messageText.text = text;
        message.SetActive(true);

        // Every instruction change also sends the injection and dropper back to their starting
        // transforms.
        ResetPositions();
    }

    public void SetCurrentBloodType()
    {
        // Enables the record button at most once, and only after recording has been allowed.
        if(!enableRecordButton && enableRecording)
        {
            recordButton.interactable = true;

            if(recordButton.interactable)
            {
                enableRecordButton = true;
            }
            
        }
    }

    public void Record(bool value)
    {
        bloodFlaskAnimator.enabled = value;

        isCalculating = value;

        if (isCalculating)
        {
            SliderAndMessageManager.instance.fillSlider.gameObject.SetActive(true);
            // Started by name so that StopCoroutine with the same string in the else branch can
            // stop it.
            StartCoroutine("CalculateBloodPressure");
        }
        else
        {
            // Stopping before the slider fills throws the progress away: the value goes back to 0
            // and the slider hides. Once it has filled, the slider stays shown.
            if(!isBloodTypeRecorded)
            {
                SliderAndMessageManager.instance.fillSlider.value = 0;
                SliderAndMessageManager.instance.fillSlider.gameObject.SetActive(false);
            }
            else
            {
                SliderAndMessageManager.instance.fillSlider.gameObject.SetActive(true);
            }

            // Only the filling coroutine is stopped; a ChangeColorRoutine that is already running
            // carries on.
            StopCoroutine("CalculateBloodPressure");
        }
    }

    IEnumerator CalculateBloodPressure()
    {
        bool canCalc = true;
        while(canCalc)
        {
            yield return null;

            // E.g. sliderFillSpeed 20 at 60 fps adds about 0.33 per frame; the Slider clamps the
            // value at maxValue.
            fillSlider.value += sliderFillSpeed * Time.deltaTime;

            if (fillSlider.value >= fillSlider.maxValue && !isBloodGroupMeasured)
            {
                recordButton.gameObject.SetActive(false);
                StartCoroutine("ChangeColorRoutine");
                isBloodTypeRecorded = true;
                canCalc = false;
                break;
            }
        }
    }

    IEnumerator ChangeColorRoutine()
    {
        bool canCalc = true;

        while(canCalc)
        {
            // The colour moves one Lerp step per frame until ChangeFlaskColor sets
            // isBloodGroupMeasured.
            yield return null;

            if (!isBloodGroupMeasured)
            {
                ChangeFlaskColor();
            }
            else
            {
                canCalc = false;
                break;
            }
        }

        // Runs one frame after the match and after RecordingComplete, so the interactable value
        // set here is the one that stays.
        EnableNextAnimation();
        recordButton.interactable = true;
        SliderAndMessageManager.instance.fillSlider.gameObject.SetActive(false);
    }

    void ChangeFlaskColor()
    {
        // With colorLerpSpeed 2 at 60 fps, each frame closes about 3% of the remaining gap.
        flaskImage.color = Color.Lerp(flaskImage.color, bloodColors[currentBloodIndex], colorLerpSpeed * Time.deltaTime);

        // The toggle, the saved group and the scene callback are applied once, on the frame the
        // colours match.
        if(flaskImage.color == bloodColors[currentBloodIndex])
        {
            isBloodGroupMeasured = true;
            EnableColorToggle();
            RecordingComplete();
        }
    }

    /// <summary>
    /// value is the index of the toggle the player chose; a match shows the group name with a space
    /// before Positive or Negative, e.g. "ABPositive" becomes "AB Positive".
    /// </summary>
    public void UpdateBloodType(int value)
    {
        if (value == currentBloodIndex)
        {
            // bloodType must already have been set by UpdateBloodTypeEnum for currentBloodIndex;
            // otherwise the last group it held is shown.
            char[] letters = bloodType.ToString().ToCharArray();
            bloodTypeText.text = letters[0].ToString();

            // E.g. ONegative: 'O' comes first, then a space goes in before 'N', giving "O
            // Negative".
            for (int i = 1; i < letters.Length; i++)
            {
                // The space goes before Positive or Negative: "AB Positive".
                if (letters[i] == 'P' || letters[i] == 'N') bloodTypeText.text += " ";
                bloodTypeText.text += letters[i].ToString();
            }

            bloodTypeText.color = Color.white;
            bloodTypeText.enabled = true;
            bloodTypeText.gameObject.SetActive(true);
        }
        else
        {
            // Any index other than currentBloodIndex shows the retry text in red and changes
            // nothing else, so the player can pick again.
            bloodTypeText.text = "Select Again";
            bloodTypeText.color = Color.red;
            bloodTypeText.enabled = true;
            bloodTypeText.gameObject.SetActive(true);
        }
    }

    public void UpdateBloodTypeEnum()
    {
        int index = currentBloodIndex;
        // Indexes 0 to 3 are the positive groups and 4 to 7 the negatives; any other index leaves
        // bloodType unchanged.
        if (index == 0) { bloodType = BloodType.APositive; }
        else if (index == 1) { bloodType = BloodType.OPositive; }
        else if (index == 2) { bloodType = BloodType.BPositive; }
        else if (index == 3) { bloodType = BloodType.ABPositive; }
        else if (index == 4) { bloodType = BloodType.ANegative; }
        else if (index == 5) { bloodType = BloodType.ONegative; }
        else if (index == 6) { bloodType = BloodType.BNegative; }
        else if (index == 7) { bloodType = BloodType.ABNegative; }
    }

    public bool isAnyTypeSelected()
    {
        return bloodTypes.AnyTogglesOn();
    }
    void EnableColorToggle()
    {
        totalBloodTypes[currentBloodIndex].isOn = true;
    }

    void EnableRecording()
    {
        recordButton.gameObject.SetActive(true);
    }

    public void RecordingComplete()
    {
        // All input is locked before the group is saved and HeatStrokeScene is told.
        fillSlider.gameObject.SetActive(false);
        animations[animationIndex].SetActive(false);
        bloodFlaskAnimator.enabled = false;
        foreach (Toggle toggle in totalBloodTypes)
        {
            toggle.interactable = false;
        }
        recordButton.interactable = false;

        // Saved as the enum name, e.g. "ABPositive", without the space that UpdateBloodType adds.
        PlayerPrefsManager.BloodGroup = bloodType.ToString();

        HeatStrokeScene.instance.BloodGroupCalculated();
    }

    public void EnableNextAnimation()
    {
        animations[animationIndex].SetActive(false);

        // Advances only when a later entry exists; on the last entry every hint stays hidden and
        // the instruction text is left as it is.
        if (animationIndex < animations.Length-1)
        {
            animationIndex++;
            SetMessageText(instructions[animationIndex]);
            message.SetActive(true);
            animations[animationIndex].SetActive(true);
        }
    }

    public void EnableBloodTypeToggles()
    {
        foreach (Toggle toggle in totalBloodTypes)
        {
            toggle.interactable = true;
        }
    }

    public void DisableCurrentAnimation()
    {
        animations[animationIndex].SetActive(false);
    }
}
