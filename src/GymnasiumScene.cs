/*
 * Runs a longer scene in which the player treats a boy through ECG/defib, X-ray, leg bandage, CPR,
 * MRI and head bandage steps. Trigger scripts reach it through its static instance. Each public
 * entry point either starts a ModulesManager module or finishes a step. Finishing a step toggles
 * that step's before/after object arrays with ObjectManager, puts the boy on or off the wheelchair
 * through thirdPersonCharacter.onChair, and sets the next objective. Several completions wait a
 * fixed time through Invoke, which names its method as a string. Start caches the player from
 * thirdPersonCharacter, and the hospital and school placement methods need that player.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public class GymnasiumScene : CustomSceneManager
{
	/// <summary>
	/// Holds the first GymnasiumScene to wake. HospitalTrigger reaches it only when
	/// AmbulanceScene.instance is null, and MRIBaseTrigger compares the active scene against it.
	/// </summary>
	public static GymnasiumScene instance;
	public ThirdPersonCharacter thirdPersonCharacter;
	public GameObject wheelChairKid;
	public GameObject wheelChair;
	public GameObject defibKit;
	public Transform playerHospitalPosition;
	public Transform playerSchoolPosition;


	/// <summary>
	/// The character's own GameObject, taken in Start; the placement methods move and activate it.
	/// </summary>
	GameObject player;
    public Animator xRayAnimator;

	[Header ("Defib Objects")]
	public GameObject[] objectsToEnableBeforeDefib;
	public GameObject[] objectsToDisableBeforeDefib;
	public GameObject[] objectsToEnableAfterDefib;
	public GameObject[] objectsToDisableAfterDefib;

	[Header ("XRay Objects")]
	public GameObject[] objectsToEnableAfterXRay;
	public GameObject[] objectsToDisableAfterXRay;

	[Header ("Banadge Objects")]
	public GameObject[] objectsToEnableBeforeBanadge;
	public GameObject[] objectsToDisableBeforeBanadge;
	public GameObject[] objectsToEnableAfterBanadge;
	public GameObject[] objectsToDisableAfterBanadge;

	[Header ("CPR Objects")]
	public GameObject[] objectsToEnableAfterCPR;
	public GameObject[] objectsToDisableAfterCPR;

	[Header ("MRI Objects")]
	public GameObject[] objectsToEnableBeforeMRI;
	public GameObject[] objectsToDisableBeforerMRI;
	public GameObject[] objectsToEnableAfterMRI;
	public GameObject[] objectsToDisableAfterMRI;

	[Header ("HeadBanadge Objects")]
	public GameObject[] objectsToEnableBeforeHeadBanadge;
	public GameObject[] objectsToDisableBeforeHeadBanadge;
	public GameObject[] objectsToEnableAfterHeadBanadge;
	public GameObject[] objectsToDisableAfterHeadBanadge;

	public Modules currentModuleType = Modules.NONE;

	void Awake ()
	{
		MakeSingleton ();
	}

	void Start ()
	{
		player = thirdPersonCharacter.gameObject;
	}
	/*
	 * Create Instance for classes
	 */
	void MakeSingleton ()
	{
		if (instance == null) {
			instance = this;
		}
	}
	/*
	 * Enable modules and objects before and after defib procedure
	 */
	#region Defib Module

	public void EnableDefibModule ()
	{
		// Clears the defib flag and hides the kit before the pre-defib objects are swapped and the
		// ECG module starts.
		thirdPersonCharacter.onDefib = false;
		defibKit.SetActive (false);
		UpdateObjectsBeforDefib ();
		EnableModule (Modules.ECG);
	}

	void UpdateObjectsBeforDefib ()
	{
		ObjectManager.EnableObjects (objectsToEnableBeforeDefib, true);
		ObjectManager.EnableObjects (objectsToDisableBeforeDefib, false);
	}

	public void DefibCalculationSuccessful ()
	{
		// After 4 seconds, UpdateObjectsAfterDefibComplete, looked up by name, swaps the objects
		// and seats the boy for the trip to the X-ray room.
		Invoke ("UpdateObjectsAfterDefibComplete", 4f);
	}

	void UpdateObjectsAfterDefibComplete ()
	{
		UpdateObjectsAfterDefib ();
		wheelChair.SetActive (true);
		wheelChairKid.SetActive (true);
		thirdPersonCharacter.onChair = true;
		// Sets the objective directly, without the text clearing that
		// SetObjectiveTextAndEnableObjective adds first.
		SchoolDoctorGameManager.instance.SetObjectiveText ("Follow the arrows and take the boy to XRAY Room");
		SchoolDoctorGameManager.instance.objectivePanel.SetActive (true);
	}

	void UpdateObjectsAfterDefib ()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterDefib, true);
		ObjectManager.EnableObjects (objectsToDisableAfterDefib, false);
	}
	#endregion

	#region XRAY Module
	public void XRAYCompleted ()
	{
		// Disabling the Animator freezes the X-ray animation where it stands.
		xRayAnimator.enabled = false;
		ObjectManager.EnableObjects (objectsToEnableAfterXRay, true);
		ObjectManager.EnableObjects (objectsToDisableAfterXRay, false);
		SetObjectiveTextAndEnableObjective ("Follow the green arrows and take the boy to Doctor room ");
	}
	#endregion
    #region Report
    /// <summary>
    /// Reached only by name, from LevelComplete's 3 second Invoke. It fills the report with the
    /// head injury diagnosis and prescription, and swaps the save button for the level-complete
    /// one.
    /// </summary>
    void UpdateReport()
    {
        ReportManager.instance.SetAllFieldsText();
        ReportManager.instance.diagnoseText.text = "Minor injury on head";
        ReportManager.instance.prescriptionText.text = "Bed rest for 2 week";
        ReportManager.instance.saveBtn.SetActive(false);
        ReportManager.instance.saveBtnLevelComplete.SetActive(true);
        ReportManager.instance.report.SetActive(true);
    }
	#endregion
	/*
	 * Enables ModulesManager 
	 */
	#region Enable Module
	void EnableModule (Modules moduleType)
	{
		ModulesManager.instance.EnableModule (moduleType);
	}
	#endregion

	/*
	 * Sets Objective text and enables Objective container
	 */
	#region Set Objective text and Enable Objective Panel
	void SetObjectiveTextAndEnableObjective (string text)
	{
		SchoolDoctorGameManager.instance.objectiveText.text = string.Empty;
		SchoolDoctorGameManager.instance.SetObjectiveText (text);
		SchoolDoctorGameManager.instance.objectivePanel.SetActive (true);
	}
	#endregion

	/*
	 * Enables player in hospital
	 */
	#region Player Hospital Position
	public void EnablePlayerInHospital ()
	{
		// Unlike the AmbulanceScene version, this puts the wheelchair back and leaves the camera
		// target unchanged, then places and activates the player at the hospital spot.
		EnableKidOnWheelChair ();
		player.transform.position = playerHospitalPosition.position;
		player.transform.rotation = playerHospitalPosition.rotation;
		player.SetActive (true);
	}
	#endregion

	/*
	 * Enables and disables objects and module before and after bandage procedure
	 */
	#region Banadge Module
	public void EnableBandageModule ()
	{
		UpdateObjectsBeforeBandage ();
		ModulesManager.instance.EnableModule (Modules.WOUNDHEALINGBANDAGE);
	}
	public void EnableHeadBandageModule ()
	{
		UpdateObjectsBeforeHeadBandage ();
		ModulesManager.instance.EnableModule (Modules.HEADBANDAGE);
	}

	void UpdateObjectsBeforeBandage ()
	{
		ObjectManager.EnableObjects (objectsToEnableBeforeBanadge, true);
		ObjectManager.EnableObjects (objectsToDisableBeforeBanadge, false);
	}

	void UpdateObjectsAfterBandage ()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterBanadge, true);
		ObjectManager.EnableObjects (objectsToDisableAfterBanadge, false);
	}

	void UpdateObjectsBeforeHeadBandage ()
	{
		ObjectManager.EnableObjects (objectsToEnableBeforeHeadBanadge, true);
		ObjectManager.EnableObjects (objectsToDisableBeforeHeadBanadge, false);
	}

	void UpdateObjectsAfterHeadBandage ()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterHeadBanadge, true);
		ObjectManager.EnableObjects (objectsToDisableAfterHeadBanadge, false);
	}

	public void LegBandageSuccessful ()
	{
		UpdateObjectsAfterBandage ();
		// Ends the chair trip: the chair and boy are hidden, onChair is cleared so the character
		// moves freely, and the objective sends the player to the school.
		wheelChair.SetActive (false);
		wheelChairKid.SetActive (false);
		thirdPersonCharacter.onChair = false;
		SetObjectiveTextAndEnableObjective ("Follow the arrows and go to school a boy is in serious condition");
	}
	#endregion

	/*
	 * enables player with wheel chair kid in school
	 */
	#region Player School Position
	void EnableKidOnWheelChair ()
	{
		// Only the chair and the onChair flag change here; wheelChairKid is not touched, so the
		// boy stays as earlier steps or object arrays left him.
		wheelChair.SetActive (true);
		thirdPersonCharacter.onChair = true;
	}

	public void EnablePlayerInSchool ()
	{
		// Seats the character at the chair before moving the player to the school spot and
		// activating it.
		EnableKidOnWheelChair ();
		player.transform.position = playerSchoolPosition.position;
		player.transform.rotation = playerSchoolPosition.rotation;
		player.SetActive (true);
	}
	#endregion

	#region CPR Module
	public void EnableCPRModule ()
	{
		ModulesManager.instance.EnableModule (Modules.CPR);
	}

	public void CPRComplete ()
	{
		// UpdateObjectsAfterCPRComplete, found by name, runs 4 seconds later.
		Invoke ("UpdateObjectsAfterCPRComplete", 4f);
	}

	void UpdateObjectsAfterCPRComplete ()
	{
		UpdateObjectsAfterCPR ();
		// The boy and chair reappear together after CPR, and the objective points to the hospital,
		// where HospitalTrigger can call EnablePlayerInHospital.
		wheelChairKid.SetActive (true);
		wheelChair.SetActive (true);
		thirdPersonCharacter.onChair = true;
		SchoolDoctorGameManager.instance.SetObjectiveText ("Follow the arrows and take the boy to hospital");
		SchoolDoctorGameManager.instance.objectivePanel.SetActive (true);


	}

	void UpdateObjectsAfterCPR ()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterCPR, true);
		ObjectManager.EnableObjects (objectsToDisableAfterCPR, false);
	}
	#endregion

	#region MRI Module
	public void MRIBaseOnPosition ()
	{
		// Called by MRIBaseTrigger once the base has stayed on its mark for 4 seconds; it swaps
		// the pre-MRI objects and starts the MRI module.
		UpdateObjectsBeforeMRI ();
		EnableModule (Modules.MRI);
	}

	public void MRICompleteSuccessfully ()
	{
		// The objective text is blanked at once; the after-MRI swap, the chair and the doctor-room
		// objective follow 2 seconds later.
		SchoolDoctorGameManager.instance.objectiveText.text = string.Empty;
		Invoke ("UpdateObjectsAfterMRI", 2f);
	}

	void UpdateObjectsBeforeMRI ()
	{
		ObjectManager.EnableObjects (objectsToEnableBeforeMRI, true);
		ObjectManager.EnableObjects (objectsToDisableBeforerMRI, false);
	}

	void UpdateObjectsAfterMRI ()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterMRI, true);
		ObjectManager.EnableObjects (objectsToDisableAfterMRI, false);
		EnableKidOnWheelChair ();
		SetObjectiveTextAndEnableObjective ("Follow the arrows and take the boy to doctor room");
	}
	#endregion
	#region HeadBandage
	public void HeadBandageSuccessful ()
	{
		print ("head bandage updated");
		// Only swaps the after-head-bandage objects; the report itself comes from LevelComplete.
		UpdateObjectsAfterHeadBandage ();
	}
	#endregion
	#region Level Complete
	public void LevelComplete ()
	{
		// Repeats the after-head-bandage swap, so those objects are set even if
		// HeadBandageSuccessful never ran. The report opens 3 seconds later.
		UpdateObjectsAfterHeadBandage ();
        Invoke("UpdateReport", 3f);
	}
	#endregion
}
