/*
 * Runs a hold-to-fill test step. Once Droper2Shadow counts two drops, the button appears. Holding
 * it plays the tube animation and fills the bar. Releasing early pauses everything. Releasing when
 * the bar is full marks the test complete, and two seconds later it shows the fade and hides this
 * object's grandparent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BloodTest : MonoBehaviour {

	public GameObject button;
	public GameObject hand;
	public GameObject Tube;
	public GameObject fade;
	public Image Bar;
	private bool ischeck;
	private bool ischeck2;
	public Text noteText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Droper2Shadow.dropCount==2 && !ischeck)
		{
			button.SetActive(true);
			// Stops the button from being re-shown on later frames.
			ischeck = true;
		}
		if(ischeck2)
		{
			// A full fill takes 12 seconds of holding, so the bar is at 0.5 after 6 s; fillAmount
			// is clamped at 1.
			Bar.fillAmount += Time.deltaTime/12;
		}
	}

	public void Pointer_Down()
	{
		ischeck2 = true;
		hand.SetActive(false);
		Tube.GetComponent<Animator>().enabled =true;
	}

	public void Pointer_Up()
	{
		ischeck2 = false;
		if(Bar.fillAmount !=1)
		{
			Tube.GetComponent<Animator>().enabled =false;	
			hand.SetActive(true);
		}
		else
		{
			Tube.GetComponent<Animator>().enabled =false;
			Debug.Log("Test Completed");
			noteText.text = "<color=green>Test Completed</color>";
			StartCoroutine(delay());
		}

	}

	IEnumerator delay()
	{
		yield return new WaitForSeconds(2f);
		fade.SetActive(true);
		transform.parent.parent.transform.gameObject.SetActive(false);

	}
}
