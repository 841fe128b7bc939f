using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SDroper : MonoBehaviour {

	bool isCheck;
	GameObject Other;
	Vector3 DropPos;
	public GameObject DroperSound;
	public GameObject DroperSpark;
	// Use this for initialization
	void Start () {
		// Remembers child 0's start position so it can be put back after the drop.
		DropPos = gameObject.transform.GetChild (0).gameObject.GetComponent<RectTransform> ().position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		Other = other.gameObject;
		Debug.Log (other.gameObject.name);
		// Only the image hides on contact; the object stays active until the drop sequence ends.
		GetComponent<Image> ().enabled = false;
		StartCoroutine (drop ());
		DroperSound.GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// Waits 0.5 s, fills child 0 a tenth per second with gravity scale 5, waits 1.8 s, then hides
	/// it, counts the drop and resets child 0's fill and position.
	/// </summary>
	IEnumerator drop()
	{
		yield return new WaitForSeconds (0.5f);
		while (!isCheck) {
			if (gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount < 1) {
				gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount += Time.deltaTime/10;
				gameObject.transform.GetChild (0).gameObject.GetComponent<Rigidbody2D> ().gravityScale = 5;

			} else {
				isCheck = true;
			}
			yield return null;
		}

		yield return new WaitForSeconds(1.8f);
		
		gameObject.transform.GetChild (0).gameObject.SetActive (false);
		gameObject.SetActive (false);
		// dropCount is static, raised once for each completed drop.
		Droper2Shadow.dropCount++;
		Other.GetComponent<UnityEngine.EventSystems.EventTrigger> ().enabled = false;
		gameObject.transform.GetChild (0).gameObject.SetActive (true);
		gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().fillAmount = 0;
		DroperSpark.SetActive (true);
		gameObject.transform.GetChild (0).gameObject.GetComponent<RectTransform> ().position = DropPos;
	
		}

	}
