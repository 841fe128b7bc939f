/*
 * Activates the linked object every time this component is enabled, including the first
 * activation.
 */
using UnityEngine;

public class EnableObjectOnEnable : MonoBehaviour {

    public GameObject objectToEnable;

	void OnEnable()
    {
        objectToEnable.SetActive(true);
    }

}
