/*
 * Opens the gate animation while a car or ambulance passes, and closes it for good after the first
 * one leaves.
 */
using UnityEngine;

public class GateTrigger : MonoBehaviour
{
	public Animator animator;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Contains ("Car") || other.gameObject.name.Contains ("AMbulance")) {
			animator.SetBool ("openGate", true);
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Contains ("Car") || other.gameObject.name.Contains ("AMbulance")) {
			// Disabling this BoxCollider on the first matching exit means later vehicles raise no
			// further events from it. Name checks are case-sensitive.
			GetComponent<BoxCollider> ().enabled = false;
			animator.SetBool ("openGate", false);
		}
	}
}
