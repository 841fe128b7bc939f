/*
 * When a tool enters the trigger, hides the tool's first child, enables the listed box colliders,
 * makes its own collider solid, and shows Tray1 with an objective message before hiding the tool.
 * A call delayed by 0.1 s then shows its Image and hides its second child.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewToothPlace : MonoBehaviour {
	public GameObject Tray1;
	public GameObject Tray2;

	public GameObject tool;
	public GameObject[] Colliderobject;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D Other) {
		if (Other.transform.childCount > 0) {
			Other.transform.GetChild (0).transform.gameObject.SetActive (false);
		}
		for (int i = 0; i < Colliderobject.Length; i++) {
			Colliderobject [i].GetComponent<BoxCollider2D>().enabled = true;
		}
		GetComponent<Collider2D> ().enabled = true;
		GetComponent<Collider2D>().isTrigger = false;
		Tray1.SetActive (true);

		UIManager.Instant.ObjectivePanel.SetActive (true);
		UIManager.Instant.ObjText.text = "New Tooth is in place.\n Lets get some braces in.";
		Invoke ("ToothFalse",0.1f);
		tool.SetActive (false);
	}
	void ToothFalse()
	{
		GetComponent<Image> ().enabled = true;
		gameObject.transform.GetChild (1).transform.gameObject.SetActive (false);
	}


}
