/*
 * Each enable starts a coroutine that, after three seconds, activates every On object and
 * deactivates every Off object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OnEnablewait : MonoBehaviour {

	public GameObject[] On;
	public GameObject[] Off;

    private void OnEnable()
	{
		StartCoroutine (Startco ());

	

	}
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}
	IEnumerator Startco()
	{		
		// Uses scaled time, so a zero Time.timeScale holds the switch indefinitely; deactivating
		// the object stops the coroutine before the switch.
		yield return new WaitForSeconds(3f);
			for (int i = 0; i < On.Length; i++) {
				On [i].SetActive (true);

			}
			for (int j = 0; j < Off.Length; j++) {
				Off [j].SetActive (false);
			}
		
		}
}
