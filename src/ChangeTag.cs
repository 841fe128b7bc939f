using UnityEngine;

public class ChangeTag : MonoBehaviour {

	public bool ischek;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Runs once when the first child's alpha drops below zero, then counts it and retags the
		// tooth.
		if (transform.GetChild(0).transform.GetComponent<UnityEngine.UI.Image>().color.a <0 && !ischek)
		{
			yelloTeethCheck.Counter ++ ;
			gameObject.tag = "BlackTooth";
			Debug.Log("Tag Changed");
			ischek = true;
		}

	}
}
