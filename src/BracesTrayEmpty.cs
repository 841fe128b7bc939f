/*
 * Watches this tray until all of its children are gone. It then, once only, moves the tray to the
 * origin over one second, shows the rubber tray and a new objective, and enables the collider on
 * every listed tooth.
 */
using UnityEngine;

public class BracesTrayEmpty : MonoBehaviour {

	bool ischeck;

	public GameObject ruberTray;

	public GameObject[] TeethsForCollider;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(gameObject.transform.childCount == 0 && !ischeck)
		{
			iTween.MoveTo(gameObject, Vector3.zero, 1f);
			ischeck = true;
			ruberTray.SetActive(true);
			UIManager.Instant.ObjectivePanel.SetActive(true);

			UIManager.Instant.ObjText.text = "Good Job.\n Now tie the braces with the rubbers";

			for(int i =0;i<TeethsForCollider.Length;i++)
			{
				TeethsForCollider[i].GetComponent<Collider2D>().enabled = true;

			}
		}
	}
}
