/*
 * Watches its own children and advances the step once all of them are gone while the shared static
 * ischek is set; ToolDrage clears that flag during a drag and sets it on release. Advancing shows
 * an objective message, then after two seconds activates Next and NextArrows and hides previous
 * and itself. With scndCheck set, SkipFlow is raised 2.5 s later as well.
 */
using UnityEngine;
using UnityEngine.Events;

public class PointerCheck : MonoBehaviour {
	public GameObject Next;
	public GameObject previous;
	public GameObject[] NextArrows;
	public static bool ischek;
	public bool scndCheck;

	public UnityEvent SkipFlow;
	public bool DialogCehck;
	public bool toothbrushDailog;

	// Use this for initialization
	void Start () {
		SkipFlow.AddListener (temp);

	}
	
	void temp()
	{
	}
	// Update is called once per frame
	void Update () {

	

		// In the scndCheck branch ischek stays true, so the next frame takes the else branch and
		// also schedules test and nextEvent; clearing ischek stops rescheduling.
		if (gameObject.transform.childCount == 0 && ischek) {
			if (scndCheck) {
				Invoke ("invoking", 2.5f);
				scndCheck = false;
			} else {
				Invoke ("test", 0.5f);
				Invoke ("nextEvent", 2.0f);
				ischek = false;
			}
		}
	}
	void invoking()
	{
		SkipFlow.Invoke ();
	}
	void nextEvent()
	{
		Next.SetActive (true);
		previous.SetActive (false);
		gameObject.SetActive (false);
		for (int i = 0; i < NextArrows.Length; i++) {
			NextArrows [i].SetActive (true);
		}
	}
	void test()
	{

		// DialogCehck takes priority over toothbrushDailog; with neither set, the plaque message
		// is shown.
		if (DialogCehck) {
			UIManager.Instant.ObjectivePanel.SetActive (true);
			UIManager.Instant.ObjText.text = "Well Done. \n cavity is out now.";

		} else if (toothbrushDailog) {
			UIManager.Instant.ObjectivePanel.SetActive (true);
			UIManager.Instant.ObjText.text = "Great Going.\n The cavities are filled. Lets clean the teeth now.";
		}
		else{
			UIManager.Instant.ObjectivePanel.SetActive (true);
			UIManager.Instant.ObjText.text = "The plaque is out now, \n we need to remove the cavities now.";
		}
	}
}
