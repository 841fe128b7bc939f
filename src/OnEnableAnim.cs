using UnityEngine;

public class OnEnableAnim : MonoBehaviour {

	public OnEnableAnim()
	{
	}
	/// <summary>
	/// Each enable resets child 0 to scale 1 and leaves the Animator off.
	/// </summary>
	void OnEnable () {
		Debug.Log (" enabled");
		gameObject.transform.GetChild (0).transform.GetComponent<RectTransform> ().localScale= new Vector3 (1, 1, 1);

		GetComponent<Animator> ().enabled = false;

	}

	void OnDisable()
	{
		
		GetComponent<Animator> ().enabled = false;

	}
}
