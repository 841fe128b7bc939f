/*
 * While a collider whose name contains nameToCompare stays overlapping, passes both positions to
 * XRayManager's distance check.
 */
using UnityEngine;

public class CheckXrayIntersection : MonoBehaviour
{
    public string nameToCompare;
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.name.Contains(nameToCompare))
        {
            XRayManager.instance.CheckIntersection(transform.position, other.gameObject.transform.position);
        }
    }
}
