using UnityEngine;

public class TrayBackTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Sets the Back trigger on every frame while there are no children.
	if (gameObject.transform.childCount <1) {
			gameObject.GetComponent<Animator> ().SetTrigger ("Back");
		}
	}
}
