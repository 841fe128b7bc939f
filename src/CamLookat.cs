using UnityEngine;

public class CamLookat : MonoBehaviour 
{
	public Transform Target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns to face Target on every frame, so the camera follows it.
		transform.LookAt (Target);
	}
}
