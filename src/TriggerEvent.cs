/*
 * Raises the Trigger event on every enable and whenever the public AnimTrigger is called.
 */
using UnityEngine.Events;
using UnityEngine;

public class TriggerEvent : MonoBehaviour {

	public UnityEvent Trigger;
	// Use this for initialization
	void Start () {
		Trigger.AddListener (temp);
	}
	
	void temp()
	{

	}
	void Update () {
	
	}
	void OnEnable()
	{
		// On first enable this runs before Start, so the temp listener is not attached yet and
		// only persistent listeners fire.
		Trigger.Invoke ();
	}
	public void AnimTrigger()
	{
		Trigger.Invoke ();

	}

}
