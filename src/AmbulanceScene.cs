/*
 * Runs a hospital scene in which the player pushes an injured boy in a wheelchair through
 * reception, X-ray, the doctor and a leg bandage. Trigger scripts reach it through a static
 * instance. Each public method closes one step: it toggles configured object arrays through
 * ObjectManager, sets objective text on SchoolDoctorGameManager, starts a module through
 * ModulesManager, or fills the shared ReportManager fields. Start caches the game manager's
 * player, and EnablePlayerInHospital moves that player, so Start has to run before that call.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public class AmbulanceScene : CustomSceneManager
{
	/// <summary>
	/// Set by the first AmbulanceScene to wake. HospitalTrigger checks it for null to choose
	/// between this scene and GymnasiumScene.
	/// </summary>
	public static AmbulanceScene instance;
	public ThirdPersonCharacter thirdPersonCharacter;
	public GameObject wheelChairKid;
	public GameObject wheelChair;
	public AutoCam autoCam;
	public Transform carCamTarget;
	public Transform playerHospitalPosition;
	public Transform playerCameraTarget;
	public Modules currentModuleType = Modules.NONE;
	/// <summary>
	/// Taken from SchoolDoctorGameManager in Start rather than assigned in the Inspector.
	/// </summary>
	GameObject player;
	public GameObject[] objectsToEnableAfterXRayComplete;
	public GameObject[] objectsToDisableAfterXRayComplete;

	public Animator xRayAnimator;

	public GameObject[] ObjectsToEnablebeforeBandage;
	public GameObject[] ObjectsToDisablebeforeBandage;
	public GameObject[] ObjectsToEnableAfterBandage;
	public GameObject[] ObjectsToDisableAfterBandage;




	void Awake ()
	{
		MakeSingleton ();
	}

	void MakeSingleton ()
	{
		// Keeps the first instance; a later AmbulanceScene leaves the field pointing at the
		// earlier one.
		if (instance == null) {
			instance = this;
		}
	}

	void Start ()
	{
		// The scene starts with the boy seated: the character is flagged as pushing the chair and
		// both chair objects are shown.
		thirdPersonCharacter.onChair = true;
		wheelChairKid.SetActive (true);
		wheelChair.SetActive (true);
		player = SchoolDoctorGameManager.instance.player;
	}

	void EnableLegBandageModule ()
	{
		// Does the same as EnableBandageModule but goes through EnableModule, which also prints a
		// log line.
		UpdateObjectsBeforeBandage ();
		EnableModule (Modules.WOUNDHEALINGBANDAGE);
	}

	void UpdateObjectsBeforeBandage ()
	{
		ObjectManager.EnableObjects (ObjectsToEnablebeforeBandage, true);
		ObjectManager.EnableObjects (ObjectsToDisablebeforeBandage, false);
	}

	void EnableModule (Modules moduleType)
	{
		ModulesManager.instance.EnableModule (moduleType);
		print ("Module Enabled");
	}


	public void SetAutoCamTarget ()
	{
		autoCam.SetTarget (carCamTarget);
	}

	public void EnablePlayerInHospital ()
	{
		// Switches the camera target on the game manager's AutoCam, not on the autoCam field that
		// SetAutoCamTarget uses. Position and rotation are copied before activation, so the player
		// appears at the hospital spot.
		SchoolDoctorGameManager.instance.autoCam.SetTarget (playerCameraTarget);
		player.transform.position = playerHospitalPosition.position;
		player.transform.rotation = playerHospitalPosition.rotation;
		player.SetActive (true);
	}



	#region ReceptionSection
	public void ReceptionConversationComplete ()
	{
		SetObjectiveTextAndEnableObjective ("Follow the green arrows and take the boy to Xray room ");
	}
	#endregion


	#region DoctorSection
	public void DoctorConversationComplete ()
	{
		// SetAllFieldsText runs first; the two assignments after it write this step's diagnosis
		// and prescription before the report is shown.
		ReportManager.instance.SetAllFieldsText ();
		ReportManager.instance.diagnoseText.text = "Slight injury in right leg";
		ReportManager.instance.prescriptionText.text = "Bandage and Bed Rest";
        ReportManager.instance.report.SetActive(true);
	}
	#endregion

	#region XRayRoomSection
	public void XRAYCompleted ()
	{
		// Disabling the Animator freezes the X-ray animation before the objects are swapped and
		// the doctor-room objective appears.
		xRayAnimator.enabled = false;
		ObjectManager.EnableObjects (objectsToEnableAfterXRayComplete, true);
		ObjectManager.EnableObjects (objectsToDisableAfterXRayComplete, false);
		SetObjectiveTextAndEnableObjective ("Follow the green arrows and take the boy to Doctor room ");
	}
	#endregion

	#region BandageSection
	public void EnableBandageModule ()
	{
		UpdateObjectsBeforeBandage ();
		ModulesManager.instance.EnableModule (Modules.WOUNDHEALINGBANDAGE);
	}
	void SetObjectiveTextAndEnableObjective (string text)
	{
		SchoolDoctorGameManager.instance.SetObjectiveText (text);
		SchoolDoctorGameManager.instance.objectivePanel.SetActive (true);
	}

	void UpdateObjectsAfterBandage ()
	{
		ObjectManager.EnableObjects (ObjectsToEnableAfterBandage, true);
		ObjectManager.EnableObjects (ObjectsToDisableAfterBandage, false);
	}

	public void LegBandageSuccessful ()
	{

		// Invoke finds UpdateReport by its name as a string, so renaming that method stops the
		// report from appearing. The 5 second wait also delays the after-bandage object swap.
		Invoke ("UpdateReport", 5f);
	}

	void UpdateReport ()
	{
		UpdateObjectsAfterBandage ();
		ReportManager.instance.SetAllFieldsText ();
		ReportManager.instance.diagnoseText.text = "Injury in left leg";
		ReportManager.instance.prescriptionText.text = "Bed rest for 3 days";
        // The ordinary save button is hidden and the level-complete variant is shown, so saving
        // this report goes through the level-complete button.
        ReportManager.instance.saveBtn.SetActive(false);
        ReportManager.instance.saveBtnLevelComplete.SetActive(true);
        ReportManager.instance.report.SetActive(true);
	}
	#endregion
}
