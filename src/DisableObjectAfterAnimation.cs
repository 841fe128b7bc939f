/*
 * Deactivates the object it sits on whenever DisableGameObject is called.
 */
using UnityEngine;

public class DisableObjectAfterAnimation : MonoBehaviour
{
    public void DisableGameObject()
    {
        gameObject.SetActive(false);
    }
}
