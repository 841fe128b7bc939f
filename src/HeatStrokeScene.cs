/*
 * Runs the heat-stroke level as a fixed chain of measurement modules: height, then weight, then
 * blood test, then blood pressure, and finally a filled-in report. Each success callback uses
 * Invoke to schedule the next step by method name after a delay, and that step toggles configured
 * object groups and opens the next module through ModulesManager. For example, a height success at
 * time zero runs DisableHeightModule at 4 s, and that in turn opens the weight module at 8 s. It
 * registers itself as a static singleton so triggers and modules can call into it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeatStrokeScene : CustomSceneManager
{
    public static HeatStrokeScene instance;
    /// <summary>
    /// Both the chair and the child in it are public object slots; the scene code shown only uses
    /// heightModule, which SetValuesAndEnableForm hides.
    /// </summary>
    public GameObject chair, chairKid, weightModule, heightModule;
    [Header("Height Calculation")]
    public GameObject[] heightObjectsToEnable;
    public GameObject[] heightObjectsToDisable, heightObjectsToEnableAfterCalculation, heightObjectsToDisableAfterCalculation;
    [Header("Weight Calculation")]
    public GameObject[] weightObjectsToEnable;
    public GameObject[] weightObjectsToDisable, weightObjectsToEnableAfterCalculation, weightObjectsToDisableAfterCalculation;
    [Header("BloodTest Calculation")]
    public GameObject[] bloodTestObjectsToEnable;
    public GameObject[] bloodTestObjectsToDisable, bloodTestObjectsToEnableAfterCalculation, bloodTestObjectsToDisableAfterCalculation;
    [Header("BloodPressure Calculation")]
    public GameObject[] bloodPressureObjectsToEnable;
    /// <summary>
    /// Each measurement has four groups: the objects to enable and to disable when it starts, and
    /// the objects to enable and to disable once its calculation is done.
    /// </summary>
    public GameObject[] bloodPressureObjectsToDisable, bloodPressureObjectsToEnableAfterCalculation, bloodPressureObjectsToDisableAfterCalculation;
    public GameObject conversation, heightCalculatedDialogueManager, bloodpressureDialogue, weightCalculationDialogueManager, finalDialogueManager, bloodTestManager;
    [Header("VitalReport")]
    public Text bloodPressureText;
    [Header("VitalReport")]
    public Text weightText, diagnoseText, prescriptionText, heightText;
    public GameObject saveBtn, saveBtnLevelComplete, heightObjects;

    public Modules currentModuleType = Modules.NONE;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
    }
    public void EnableHeightMeasurementmodule()
    {
        ObjectManager.EnableObjects(heightObjectsToEnable, true);
        ObjectManager.EnableObjects(heightObjectsToDisable, false);
        EnableModule(Modules.HEIGHT);
    }

    public void EnableBloodTestModule()
    {
        ObjectManager.EnableObjects(bloodTestObjectsToEnable, true);
        ObjectManager.EnableObjects(bloodTestObjectsToDisable, false);
        EnableModule(Modules.BLOODTEST);
    }

    public void EnableBloodPressureModule()
    {
        ObjectManager.EnableObjects(bloodPressureObjectsToEnable, true);
        ObjectManager.EnableObjects(bloodPressureObjectsToDisable, false);
        EnableModule(Modules.BLOODPRESSURE);
    }

    public void EnableWeightCalculationDialogue()
    {
        bloodpressureDialogue.SetActive(false);
        weightCalculationDialogueManager.SetActive(true);
    }
    public void InfoComplete()
    {
    }

    /// <summary>
    /// Applies SetActive to every element; a null array throws, and a null element throws when it
    /// is reached.
    /// </summary>
    void EnableObjects(GameObject[] list, bool enable)
    {
        foreach (var item in list)
        {
            item.SetActive(enable);
        }
    }
    /// <summary>
    /// Only forwards to the module manager, which opens the first module tagged with this type.
    /// </summary>
    void EnableModule(Modules moduleType)
    {
        ModulesManager.instance.EnableModule(moduleType);
    }

    public void EnableWeightCalculationModule()
    {
        EnableObjects(weightObjectsToEnable, true);
        EnableObjects(weightObjectsToDisable, false);
        ModulesManager.instance.EnableModule(Modules.WEIGHT);
    }
    /// <summary>
    /// The continuous click sound from the weight module is stopped before the result objects
    /// appear.
    /// </summary>
    public void WeightCalculated()
    {
        SoundManager.instance.StopContinuousClick();
        ObjectManager.EnableObjects(weightObjectsToEnableAfterCalculation, true);
        // The weight result objects stay on screen for 4 s, and then EnableBloodTest removes them
        // and opens the blood test.
        Invoke("EnableBloodTest",4f);
    }
    public void EnableBloodTest()
    {
        ObjectManager.EnableObjects(weightObjectsToDisableAfterCalculation, false);
        ModulesManager.instance.EnableModule(Modules.BLOODTEST);
    }
    public void BloodGroupCalculated()
    {
        // The blood test's after-objects are applied when the blood pressure module opens, 4 s
        // later, and not at this point.
        Invoke("EnableBloodPressureCalculation", 4f);
    }

    public void HeightCalculationSuccessful()
    {
        Invoke("DisableHeightModule", 4f);
    }
    public void BloodPressureCalculationSuccessful()
    {
        Invoke("DisableBloodPressureModule", 4f);

    }

    void DisableHeightModule()
    {

        EnableObjects(heightObjectsToDisableAfterCalculation, false);
        EnableObjects(heightObjectsToEnableAfterCalculation, true);
        // A second 4 s wait follows the height result swap, so the weight module opens 8 s after
        // height success.
        Invoke("EnableWeightCalc", 4f);
    }

    void EnableWeightCalc()
    {
        ModulesManager.instance.EnableModule(Modules.WEIGHT);
    }

    void UpdateHeightCalculationObjects()
    {

        EnableObjects(heightObjectsToEnable, true);
        EnableObjects(heightObjectsToDisable, false);
    }

    void EnableBloodGroupConversation()
    {
        EnableObjects(bloodTestObjectsToEnable, true);
        EnableObjects(bloodTestObjectsToDisable, false);
    }

    /// <summary>
    /// Runs 4 s after blood pressure success and starts the report timer, so the form appears about
    /// 7 s after success.
    /// </summary>
    void DisableBloodPressureModule()
    {
        EnableObjects(bloodPressureObjectsToEnableAfterCalculation, true);
        EnableObjects(bloodPressureObjectsToDisableAfterCalculation, false);
        EnableFinalReport();
    }

    public void LevelComplete()
    {

        // Waits 5 s before the game manager's level completion runs.
        Invoke("EnableLevelCompleteDialogue",5f);
    }

    void EnableLevelCompleteDialogue()
    {
        SchoolDoctorGameManager.instance.LevelComplete();
    }
    void SetText(Text textField, string text)
    {
        textField.text = text;
    }

    /// <summary>
    /// Finishes the blood test stage and opens the blood pressure module in one step.
    /// </summary>
    void EnableBloodPressureCalculation()
    {
        EnableObjects(bloodTestObjectsToEnableAfterCalculation, true);
        EnableObjects(bloodTestObjectsToDisableAfterCalculation, false);
        ModulesManager.instance.EnableModule(Modules.BLOODPRESSURE);
    }

    public void EnableFinalReport()
    {
        Invoke("SetValuesAndEnableForm", 3);
    }
    void SetValuesAndEnableForm()
    {
        // Values come from the stored preferences; with a high of 120 and a low of 80 the pressure
        // line reads "H: 120 L: 80".
        SetText(weightText, PlayerPrefsManager.Weight.ToString());
        SetText(heightText, PlayerPrefsManager.Height.ToString());
        SetText(bloodPressureText, "H: " + PlayerPrefsManager.BloodPressureHigh.ToString() + " L: " + PlayerPrefsManager.BloodPressureLow.ToString());
        SetText(diagnoseText, "Leg Injured");
        // The plain save button is swapped for the level-complete one, so saving this report
        // finishes the level.
        saveBtn.SetActive(false);
        saveBtnLevelComplete.SetActive(true);
        ReportManager.instance.report.SetActive(true);
        heightModule.SetActive(false);
    }
}
