/*
 * Pulses the Animator bool canDefib: CanDefib sets it and DisableDefibOn clears it 0.1 seconds
 * later.
 */
using UnityEngine;

public class DefibNusrseAnimator : MonoBehaviour {

	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
	}
	
	public void CanDefib(bool value)
	{
		animator.SetBool ("canDefib", value);
		// Clearing it after 0.1 s makes the bool behave like a one-shot trigger even when value is
		// true.
		Invoke ("DisableDefibOn", 0.1f);
	}

	public void DisableDefibOn()
	{
		animator.SetBool ("canDefib", false);
	}

}
