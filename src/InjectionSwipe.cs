/*
 * Finishes an injection step: _Destroy hides this object and the tube and activates the next tool,
 * while nextobj swaps this object for NExt.
 */
using UnityEngine;

public class InjectionSwipe : MonoBehaviour {

	public GameObject NExt;
	public GameObject Tube;
	public GameObject nextTool;
	public bool ischeck;
	// Use this for initialization
	void Start () {
	
	}

	void nextobj()
	{
		NExt.SetActive (true);
		this.gameObject.SetActive (false);
	}
	public void _Destroy()
	{
		this.gameObject.SetActive (false);
		this.Tube.SetActive (false);
		this.nextTool.SetActive (true);
		// When ischeck is set, the objective panel also opens with the prompt to extract.
		if(ischeck)
		{
			this.nextTool.SetActive (true);
			UIManager.Instant.ObjectivePanel.SetActive (true);
			UIManager.Instant.ObjText.text = "The gum seems to be numb now. Proceed to tooth extraction.";
		}
	}
}
