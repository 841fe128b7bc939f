using UnityEngine;
using UnityEngine.Events;

public class LevelEndTrigger : MonoBehaviour 
{
	public UnityEvent Trigger;
	// Use this for initialization
	void Start () 
	{
		Trigger.AddListener (Temp);
	}
	
	void Temp () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Fires for any collider that enters, with no filter on what it is.
	/// </summary>
	void OnTriggerEnter()
	{
		Trigger.Invoke ();
	}
}
