/*
 * Places the player in the hospital when a matching object enters. AmbulanceScene is used if it
 * exists; otherwise GymnasiumScene is used.
 */
using UnityEngine;

public class HospitalTrigger : MonoBehaviour {
	public string triggerObjectName;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains (triggerObjectName)) {
			if(AmbulanceScene.instance!=null)
			{
				AmbulanceScene.instance.EnablePlayerInHospital ();
			}else if(GymnasiumScene.instance!=null)
			{
				GymnasiumScene.instance.EnablePlayerInHospital ();
			}
		}
	}
}
