/*
 * Starts the gymnasium CPR module when an object whose name contains Player enters.
 */
using UnityEngine;

public class CPRTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains ("Player")) {
			GymnasiumScene.instance.EnableCPRModule ();
		}
	}
}
