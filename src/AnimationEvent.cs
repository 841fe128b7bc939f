using UnityEngine;

/// <summary>
/// Has no behaviour; its empty methods still get called every frame.
/// </summary>
public class AnimationEvent : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
