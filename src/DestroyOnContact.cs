/*
 * When an object whose name contains contactObjectName enters the trigger, this picks a random
 * group index, allows recording, starts it and removes the object carrying this component, so it
 * fires once.
 */
using UnityEngine;

public class DestroyOnContact : MonoBehaviour
{
    public string contactObjectName;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains(contactObjectName))
        {
            RecordBloodPressure();
        }
    }

    private void RecordBloodPressure()
    {
        BloodGroupManager.instance.animations[BloodGroupManager.instance.animationIndex].SetActive(false);
        int bloodIndex = Random.Range(0, BloodGroupManager.instance.totalBloodTypes.Length);
        BloodGroupManager.currentBloodIndex = bloodIndex;
        BloodGroupManager.instance.enableRecording = true;

        BloodGroupManager.instance.Record(true);
        BloodGroupManager.instance.ResetPositions();
        Destroy(gameObject);
    }
}
