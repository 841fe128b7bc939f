using UnityEngine;

/// <summary>
/// The on-screen stick that walks the player; a trigger that takes over the player puts it back at
/// its centre.
/// </summary>
public class LeftJoystick : MonoBehaviour
{
    public RectTransform stick;

    public void ResetPosition()
    {
        stick.localPosition = Vector3.zero;
    }
}
