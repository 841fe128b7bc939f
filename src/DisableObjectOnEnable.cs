/*
 * Deactivates the linked object every time this component is enabled, including the first
 * activation.
 */
using UnityEngine;

public class DisableObjectOnEnable : MonoBehaviour {

    public GameObject objectToDisable;

	void OnEnable()
    {
        objectToDisable.SetActive(false);
    }
}
