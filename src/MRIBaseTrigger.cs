/*
 * Tints a marker while the MRI base sits on it. If the base is still there after 4 seconds, starts
 * the MRI step in whichever scene is active.
 */
using UnityEngine;

public class MRIBaseTrigger : MonoBehaviour {
	public Color triggerEnterColor;
	public Color triggerExitColor;
	public string objectToTrigger;
	public MeshRenderer meshRenderer;
	bool triggerEntered;
	void Awake ()
	{
		triggerEntered = false;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains (objectToTrigger)) {
			print ("Triggered");
			meshRenderer.material.color = triggerEnterColor;
			triggerEntered = true;
			// Starts a 4 second countdown. Leaving clears triggerEntered, and MRIBaseOnPosition
			// then cancels instead of acting.
			Invoke ("MRIBaseOnPosition", 4f);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Contains (objectToTrigger)) {
			meshRenderer.material.color = triggerExitColor;
			triggerEntered = false;
		}
	}

	void MRIBaseOnPosition ()
	{
		if (triggerEntered) {
			// Only DefibScene and GymnasiumScene are handled; in any other active scene nothing
			// happens.
			if (ActiveSceneManager.instance.currentScene == DefibScene.instance) {
				DefibScene.instance.MRIBaseOnPosition ();
			}else if(ActiveSceneManager.instance.currentScene == GymnasiumScene.instance)
			{
                GymnasiumScene.instance.MRIBaseOnPosition();
			}
		} else {
			CancelInvoke ();
		}
	}
}
