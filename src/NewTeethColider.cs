/*
 * On entering any 2D trigger, reparents itself under that collider's transform, reveals
 * NewToothPlace, and plays its sound unless it is already playing.
 */
using UnityEngine;

public class NewTeethColider : MonoBehaviour {
	public GameObject NewToothPlace;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D Other) {

		gameObject.transform.parent = Other.transform;
		NewToothPlace.SetActive (true);
		if (!GetComponent<AudioSource>().isPlaying) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
