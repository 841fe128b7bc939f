/*
 * Acts once: when a matching object enters, it shows the fade image and, half a second later,
 * turns one object array on and another off.
 */
using UnityEngine;

public class EnableObjectsAfterFade : MonoBehaviour {
	SchoolDoctorGameManager schoolDoctorGameManager;
	public string triggerObjectName;
	public GameObject[] objectsToEnable;
	public GameObject[] objectsToDisable;

	void Start ()
	{
		schoolDoctorGameManager = SchoolDoctorGameManager.instance;
	}
	void ResetJoyStick ()
	{
		SchoolDoctorGameManager.instance.leftJoystick.GetComponent<LeftJoystick> ().ResetPosition ();
	}
	void OnTriggerEnter (Collider other)
	{
		// The joystick is reset for every collider that enters, matching or not, before the name
		// check.
		ResetJoyStick ();
		EnableObjectiveAndObjects (other);
	}

	void EnableObjectiveAndObjects (Collider other)
	{
		string objName = other.gameObject.name;
		if (objName.Contains (triggerObjectName)) {
			// Disabling the BoxCollider makes the swap happen only once. UpdateObjects is found by
			// its name and runs after 0.5 seconds.
			GetComponent<BoxCollider> ().enabled = false;
			schoolDoctorGameManager.fadeImage.gameObject.SetActive (true);
			Invoke ("UpdateObjects", 0.5f);
		}
	}


	void EnableAllObjectsInArray (GameObject[] array, bool enable)
	{
		foreach (GameObject obj in array) {
			obj.SetActive (enable);
		}
	}

	void UpdateObjects ()
	{
		EnableAllObjectsInArray (objectsToEnable, true);
		EnableAllObjectsInArray (objectsToDisable, false);
	}

}
