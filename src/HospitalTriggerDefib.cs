/*
 * When a matching object enters, calls DefibScene.EnablePlayerInHospital.
 */
using UnityEngine;

public class HospitalTriggerDefib : MonoBehaviour {
	public string triggerObjectName;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains (triggerObjectName)) {
			DefibScene.instance.EnablePlayerInHospital ();
		}
	}
}
