/*
 * Fails the level half a second after a collision, not a trigger, with a matching object or an
 * ambulance.
 */
using UnityEngine;

public class LevelFailedTrigger : MonoBehaviour {
	public string objectToTrigger;
	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.name.Contains (objectToTrigger) || other.gameObject.name.Contains ("AMbulance")) {
			Invoke ("LevelFailed", 0.5f);
		}
	}

	void LevelFailed ()
	{
		SchoolDoctorGameManager.instance.LevelFailed ();
	}
}
