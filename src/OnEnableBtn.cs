/*
 * Deactivates the Nabur object whenever this object becomes enabled.
 */
using UnityEngine;

public class OnEnableBtn : MonoBehaviour {

	public GameObject Nabur;
	void OnEnable()
	{
		Nabur.SetActive (false);
	}
}
