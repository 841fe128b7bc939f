/*
 * Reactivates the Pointer object every time this object is enabled.
 */
using UnityEngine;

public class ToolPointerActive : MonoBehaviour {

    public GameObject Pointer;
    // Use this for initialization
    void Start () {
	
	}
    void OnEnable()
    {
        Pointer.SetActive(true);
    }

}
