/*
 * Placed on a trigger zone that runs one level step when a collider with the configured name
 * enters. It resets the on-screen joystick, turns off its own BoxCollider so the step runs once,
 * switches object groups, can reposition the animation and set IK, and then shows the next
 * objective text. The objective appears at once for ambulance triggers; otherwise it follows a
 * fade and a 4 s delay.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Linq;

public class LevelInfo : MonoBehaviour
{
    private SchoolDoctorGameManager schoolDoctorGameManager;
    public SetAnimationParentAndPosition updatePosition;
    public GameObject[] objectsToEnable, objectsToDisable;
    public bool enableIK, ambulanceTrigger, enableObjective = true, canUpdatePosition = true;
    public string triggerObjectName,nextObjective;
    // Use this for initialization
    void Start()
    {
        schoolDoctorGameManager = SchoolDoctorGameManager.instance;
    }

    void OnTriggerEnter(Collider other)
    {
        // The joystick is reset for any collider that enters, before the name is checked.
        ResetJoyStick();
        EnableObjectiveAndObjects(other);
    }

    void ResetJoyStick()
    {
        schoolDoctorGameManager.leftJoystick.GetComponent<LeftJoystick>().ResetPosition();
    }

    void EnableObjectiveAndObjects(Collider other)
    {
        string name = other.gameObject.name;
        if (name.Contains(triggerObjectName))
        {
            // Turning off its own BoxCollider stops later entries, so the step cannot run twice;
            // the object needs a BoxCollider component.
            GetComponent<BoxCollider>().enabled = false;

            EnableAllObjectsInArray(objectsToDisable, false);
            if (canUpdatePosition)
            {
                updatePosition.UpdatePositionAndAnimation();
            }
            if (enableIK)
            {
                schoolDoctorGameManager.SetIKBasedOnLevelType();
            }
            if (ambulanceTrigger)
            {
                EnableObjective();
            }
            else
            {
                // A non-ambulance trigger shows the fade image and delays the objective by 4 s;
                // the fade is not turned off in this code.
                schoolDoctorGameManager.fadeImage.gameObject.SetActive(true);
                Invoke("EnableObjective", 4);
            }

            // Objects are disabled first and enabled last, so an object listed in both arrays ends
            // up active.
            EnableAllObjectsInArray(objectsToEnable, true);
        }
    }

    private void EnableObjective()
    {
        // When enableObjective is false, a trigger can still run its object changes without
        // changing the objective.
        if (enableObjective)
        {
            schoolDoctorGameManager.SetObjectiveText(nextObjective);
            schoolDoctorGameManager.levelObjective.SetActive(true);
        }

    }

    private void EnableAllObjectsInArray(GameObject[] array, bool enable)
    {
        if (array.Length > 0)
        {
            foreach (var item in array)
            {
                item.SetActive(enable);
            }
        }
    }
}
