/*
 * Fires the inspector-wired Trigger event when AnimTirggerT is called; Start adds an empty
 * listener first.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimTrigger : MonoBehaviour {

	public UnityEvent Trigger;
	// Use this for initialization
	void Start ()
	{
		Trigger.AddListener (Temp);
	}

	void Temp ()
	{
	}

	public void AnimTirggerT ()
	{
		Trigger.Invoke ();
	}
}
