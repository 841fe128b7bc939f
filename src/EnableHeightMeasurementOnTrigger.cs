/*
 * Starts the heat-stroke height measurement when an object whose name contains Player enters this
 * trigger.
 */
using UnityEngine;

public class EnableHeightMeasurementOnTrigger : MonoBehaviour {
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains ("Player")) {
			HeatStrokeScene.instance.EnableHeightMeasurementmodule ();
		}
	}
}
