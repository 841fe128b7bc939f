/*
 * Calls SetCamTarget every time this component is enabled.
 */
using UnityEngine;

public class SetCamTargetToCar : MonoBehaviour

{
	void OnEnable ()
	{
		SetCamTarget ();
	}


	void SetCamTarget ()
	{
	}
}
