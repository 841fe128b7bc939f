/*
 * Runs the defibrillator and MRI level. It registers itself as a static singleton, and scene
 * events such as triggers, conversations and module results call its public methods. Those methods
 * switch configured object groups on or off, open the ECG or MRI module through ModulesManager,
 * set the objective text and fill in the shared report. Completion callbacks schedule their
 * follow-up by method name with Invoke, so each after-step runs two or three seconds later. The
 * player object is taken from the game manager in Start, so the EnablePlayer methods depend on
 * Start having run first.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
public class DefibScene : CustomSceneManager
{
    /// <summary>
    /// Set by the first instance to wake; triggers reach the scene through this field.
    /// </summary>
    public static DefibScene instance;
    public ThirdPersonCharacter thirdPersonCharacter;
    public GameObject wheelChairKid;
    public GameObject wheelChair;
    public GameObject defibKit;
    public AutoCam autoCam;
    public Transform carCamTarget;
    public Transform playerSchoolPosition;
    public Transform playerHospitalPositon;
    public Transform playerCameraTarget;
    /// <summary>
    /// Copied from the game manager in Start and moved or shown by the EnablePlayer methods.
    /// </summary>
    private GameObject player;
    /// <summary>
    /// Each before/after stage has one array to enable and one to disable, and both are applied
    /// together.
    /// </summary>
    [Header("Defib Objects")]
    public GameObject[] objectsToEnableBeforeDefib, objectsToDisableBeforeDefib, objectsToEnableAfterDefib, objectsToDisableAfterDefib;
    [Header("MRI Objects")]
    public GameObject[] objectsToEnableBeforeMRI, objectsToDisableBeforeMRI, objectsToEnableAfterMRI, objectsToDisableAfterMRI;
    public Modules currentModuleType = Modules.NONE;
    // Use this for initialization
    void Awake()
    {
        MakeSingleton();
    }

    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        // Read here rather than in Awake, so the game manager's own Awake has already set its
        // instance.
        player = SchoolDoctorGameManager.instance.player;
    }

    void UpdateObjectsBeforeDefib()
    {
        ObjectManager.EnableObjects(objectsToEnableBeforeDefib, true);
        ObjectManager.EnableObjects(objectsToDisableBeforeDefib, false);
    }

    void EnableModule(Modules moduleType)
    {
        ModulesManager.instance.EnableModule(moduleType);
        print("Module Enabled");
    }

    public void SetAutoCamTarget()
    {
        autoCam.SetTarget(carCamTarget);
    }

    public void EnablePlayerInSchool()
    {
        // The camera goes back to following the player before the player is placed at the school
        // spawn and activated.
        SchoolDoctorGameManager.instance.autoCam.SetTarget(playerCameraTarget);
        player.transform.position = playerSchoolPosition.position;
        player.transform.rotation = playerSchoolPosition.rotation;
        player.SetActive(true);
    }
    public void EnablePlayerInHospital()
    {
        // Sets up the wheelchair, the child and the character's onChair flag together, so the
        // player starts out pushing the chair.
        wheelChair.SetActive(true);
        wheelChairKid.SetActive(true);
        thirdPersonCharacter.onChair = true;
        player.transform.position = playerHospitalPositon.position;
        player.transform.rotation = playerHospitalPositon.rotation;
        player.SetActive(true);
    }

    public void DoctorConversationComplete()
    {
        // The shared fields are filled from the stored vitals first, and this level's diagnosis
        // and prescription text is written over them afterwards.
        ReportManager.instance.SetAllFieldsText();
        ReportManager.instance.diagnoseText.text = "Slight injury in right leg";
        ReportManager.instance.prescriptionText.text = "Bandage and Bed Rest";

        ReportManager.instance.report.SetActive(true);
    }

    public void XRAYCompleted()
    {
        SetObjectiveTextAndEnableObjective("Follow the green arrows and take the boy to Doctor room ");
    }

    public void EnableDefibModule()
    {
        UpdateObjectsBeforeDefib();
        EnableModule(Modules.ECG);
    }

    public void DefibCalculationSuccessful()
    {
        // Invoke resolves the method by its string name, so renaming UpdateDefibCompletionObjects
        // stops this two-second follow-up without any compile error.
        Invoke("UpdateDefibCompletionObjects", 2f);
    }

    public void ReceptionConversationSuccessfull()
    {
        SetObjectiveTextAndEnableObjective("Follow the green arrows and take the boy to MRI room ");
    }

    /// <summary>
    /// Runs two seconds after a successful defib calculation; it swaps in the post-defib objects
    /// and puts the child back in the wheelchair for the walk to the ambulance.
    /// </summary>
    void UpdateDefibCompletionObjects()
    {
        UpdateObjectsAfterDefib();
        SetObjectiveTextAndEnableObjective("Follow the green arrows and take the boy to ambulance ");
        wheelChair.SetActive(true);
        wheelChairKid.SetActive(true);
        thirdPersonCharacter.onChair = true;
    }

    /// <summary>
    /// Both the objective text and the panel that shows it go through the game manager singleton.
    /// </summary>
    private void SetObjectiveTextAndEnableObjective(string text)
    {
        SchoolDoctorGameManager.instance.SetObjectiveText(text);
        SchoolDoctorGameManager.instance.objectivePanel.SetActive(true);
    }

    public void LegBandageSuccessful()
    {
    }

    void UpdateObjectsAfterDefib()
    {
        ObjectManager.EnableObjects(objectsToEnableAfterDefib, true);
        ObjectManager.EnableObjects(objectsToDisableAfterDefib, false);
    }


    public void MRIBaseOnPosition()
    {
        UpdateObjectsBeforeMRI();
        EnableModule(Modules.MRI);
    }

    public void MRICompleteSuccessfully()
    {
        // The after-MRI object swap happens three seconds after success, again looked up by method
        // name.
        Invoke("UpdateObjectsAfterMRI", 3f);
    }

    void UpdateObjectsBeforeMRI()
    {
        ObjectManager.EnableObjects(objectsToEnableBeforeMRI, true);
        ObjectManager.EnableObjects(objectsToDisableBeforeMRI, false);
    }

    void UpdateObjectsAfterMRI()
    {
        ObjectManager.EnableObjects(objectsToEnableAfterMRI, true);
        ObjectManager.EnableObjects(objectsToDisableAfterMRI, false);
    }

    public void EnableMRIReport()
    {
        Invoke("UpdateMRIReport", 2f);

    }

    /// <summary>
    /// In this report the plain save button is hidden and the level-complete save button is shown,
    /// so saving the report ends the level.
    /// </summary>
    void UpdateMRIReport()
    {
        ReportManager.instance.SetAllFieldsText();
        ReportManager.instance.diagnoseText.text = "None";
        ReportManager.instance.prescriptionText.text = "Take rest and avoid playing for 2 weeks";
        ReportManager.instance.saveBtn.SetActive(false);
        ReportManager.instance.saveBtnLevelComplete.SetActive(true);
        ReportManager.instance.report.SetActive(true);
    }
}
