using UnityEngine;

/// <summary>
/// This behaviour has no logic, since Start and Update are empty.
/// </summary>
public class Activities : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
