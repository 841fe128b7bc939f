/*
 * One second after a matching object enters, enables camera follow velocity and completes the
 * level.
 */
using UnityEngine;

public class LevelCompleteTrigger : MonoBehaviour {
	public string objectToTrigger;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains (objectToTrigger)) {
			Invoke ("LevelComplete", 1f);
		}
	}

	void LevelComplete ()
	{
		SchoolDoctorGameManager.instance.autoCam.EnableFollowVelocity (true);
		SchoolDoctorGameManager.instance.LevelComplete ();
	}
}
