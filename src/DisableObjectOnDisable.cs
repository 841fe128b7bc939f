/*
 * Deactivates the linked object whenever this component is disabled; an unassigned target is
 * skipped.
 */
using UnityEngine;

public class DisableObjectOnDisable : MonoBehaviour {

    public GameObject objectToDisable;

    void OnDisable()
    {
        if(objectToDisable!=null)
            objectToDisable.SetActive(false);
    }
}
