/*
 * Drives a scripted scene in two stages, CPR and then first aid, by switching groups of scene
 * objects on and off and passing control to other managers after timed delays. CPRComplete waits 4
 * seconds, then swaps in the after-CPR object groups, seats the character on the chair and shows a
 * new objective. First aid starts with the leg wound module. LegHealingSuccessfull switches to the
 * arm module after 3 seconds, and ArmHealingSuccessfull opens the follow-up conversation.
 * FirstAidComplete hides the fill slider, and 3 seconds later it fills in the report and shows it
 * with the level-complete save button.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.Cameras;


public class CPRScene : CustomSceneManager {

	/// <summary>
	/// Set only by the first Awake; any later copy leaves the existing instance in place.
	/// </summary>
	public static CPRScene instance;
	public ThirdPersonCharacter thirdPersonCharacter;
	public GameObject wheelChairKid;
	public GameObject wheelChair;
	public AutoCam autoCam;

	[Header ("CPRObjects")]
	public GameObject[] objectsToEnableBeforeCPR;
	public GameObject[] objectsToDisableBeforeCPR;
	public GameObject[] objectsToEnableAfterCPR;
	public GameObject[] objectsToDisableAfterCPR;

	[Header ("First Aid Objects")]
	public GameObject[] objectsToEnableBeforeFirstAid;
	public GameObject[] objectsToDisableBeforeFirstAid;
	public GameObject[] objectsToEnableAfterFirstAid;
	public GameObject[] objectsToDisableAfterFirstAid;

	public GameObject legWoundModule;
	public GameObject armWoundModule;
	public GameObject conversationAfterFirstAid;


	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	void UpdateObjectsBeforCPR()
	{
		// EnableObjects takes an array and the active state to apply, so the disable list is
		// passed with false.
		ObjectManager.EnableObjects (objectsToEnableBeforeCPR, true);
		ObjectManager.EnableObjects (objectsToDisableBeforeCPR, false);
	}

	public void CPRComplete()
	{
		// Invoke finds the method by its name string, so renaming UpdateObjectsAfterCPRComplete
		// would stop this step without a compile error.
		Invoke ("UpdateObjectsAfterCPRComplete", 4f);
 	}

	void UpdateObjectsAfterCPRComplete()
	{
		UpdateObjectsAfterCPR ();
		thirdPersonCharacter.onChair = true;

		SchoolDoctorGameManager.instance.SetObjectiveText("Follow the arrows and take the boy to doctor room");
        SchoolDoctorGameManager.instance.objectivePanel.SetActive(true);

    }

	void UpdateObjectsAfterCPR()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterCPR, true);
		ObjectManager.EnableObjects (objectsToDisableAfterCPR, false);
    }

	void UpdateObjectsBeforFirstAid()
	{
		ObjectManager.EnableObjects (objectsToEnableBeforeFirstAid, true);
		ObjectManager.EnableObjects (objectsToDisableBeforeFirstAid, false);
	}

	public void EnableFirstAidModule()
	{
		ModulesManager.instance.EnableModule (Modules.WOUNDHEALINGLEG);
	}


	public void LegHealingSuccessfull()
	{
		Invoke ("EnableArmHealing", 3f);
	}

	void EnableArmHealing()
	{
		// The leg module is hidden before the arm module is enabled, so only one wound module is
		// visible at a time.
		legWoundModule.SetActive (false);
		ModulesManager.instance.EnableModule (Modules.WOUNDHEALINGARM);
	}

	public void ArmHealingSuccessfull()
	{
		SliderAndMessageManager.instance.fillSlider.gameObject.SetActive (false);
		armWoundModule.SetActive (false);
		conversationAfterFirstAid.SetActive (true);
	}

	public void FirstAidComplete()
	{
		SliderAndMessageManager.instance.fillSlider.gameObject.SetActive (false);
		Invoke ("UpdateReport", 3f);
	}

	void UpdateObjectsAfterFirstAid()
	{
		ObjectManager.EnableObjects (objectsToEnableAfterFirstAid, true);
		ObjectManager.EnableObjects (objectsToDisableAfterFirstAid, false);
	}

	void UpdateReport()
	{
		ReportManager.instance.SetAllFieldsText ();
		ReportManager.instance.diagnoseText.text = "Injury in left leg";
		ReportManager.instance.prescriptionText.text = "Bed rest for 3 days";
		// The normal save button is hidden and the level-complete one shown, so only the
		// level-complete button is offered on this report.
		ReportManager.instance.saveBtn.SetActive (false);
		ReportManager.instance.saveBtnLevelComplete.SetActive (true);
		ReportManager.instance.report.SetActive (true);
    }
}
