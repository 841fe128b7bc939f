using System.Collections;
using UnityEngine;

/// <summary>
/// Turns a dentist tool back to the rotation it started with once it is released.
/// </summary>
public class ToolController : MonoBehaviour
{
    public float resetTime = 0.2f;
    Quaternion startRotation;

    void Awake()
    {
        startRotation = transform.localRotation;
    }

    /// <summary>
    /// Started by the drag scripts on release; turns the tool over resetTime seconds of scaled time.
    /// </summary>
    public IEnumerator ReseRotation()
    {
        Quaternion releasedRotation = transform.localRotation;
        for (float time = 0; time < resetTime; time += Time.deltaTime)
        {
            transform.localRotation = Quaternion.Lerp(releasedRotation, startRotation, time / resetTime);
            yield return null;
        }
        transform.localRotation = startRotation;
    }
}
