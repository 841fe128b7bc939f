/*
 * On enable, resets the first child's scale to one; on both enable and disable, switches the
 * Animator off.
 */
using UnityEngine;

public class OnEnableAnim : MonoBehaviour {

	void OnEnable () {
		Debug.Log (" enabled");
		gameObject.transform.GetChild (0).transform.GetComponent<RectTransform> ().localScale= Vector3.one;

		GetComponent<Animator> ().enabled = false;

	}

	void OnDisable()
	{
		
		GetComponent<Animator> ().enabled = false;

	}
}
