using UnityEngine;
using UnityEngine.Events;

public class FadeTrigger : MonoBehaviour {

	public UnityEvent AnimTrigger;
	// Use this for initialization
	void Start () 
	{
		// An empty listener means the event always has at least one target.
		AnimTrigger.AddListener (Temp);    
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void Temp()
	{

	}

	/// <summary>
	/// Public so an animation event can call it and run the inspector-wired listeners.
	/// </summary>
	public void AnimationTrigger()
	{
		AnimTrigger.Invoke ();
	}

	public void DisableAnimObj()
	{
		this.gameObject.SetActive (false);
	}
}
