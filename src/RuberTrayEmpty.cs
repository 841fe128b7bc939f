/*
 * Once the object has no children, shows Fade immediately. One second later it deactivates
 * ItemToOff and resets every TeethStreat rotation to zero, and ischeck keeps this to a single run.
 */
using UnityEngine;
using UnityEngine.Events;

public class RuberTrayEmpty : MonoBehaviour {
	bool ischeck;
	public GameObject Fade;
	public GameObject[] ItemToOff;
	public GameObject[] TeethStreat;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.transform.childCount == 0 && !ischeck) {
			Invoke ("offThing", 1f);
			Fade.SetActive (true);
			ischeck = true;
		}
	}
	void offThing()
	{
		for (int i = 0; i < ItemToOff.Length; i++) {
			ItemToOff [i].SetActive (false);
		}
		for (int j = 0; j < TeethStreat.Length; j++) {
			TeethStreat[j].transform.eulerAngles = Vector3.zero;
		}
	}
}
