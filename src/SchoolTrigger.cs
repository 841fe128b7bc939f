/*
 * When a collider whose name contains the configured text enters, the player is placed back at the
 * school in whichever of the two scene singletons exists.
 */
using UnityEngine;

public class SchoolTrigger : MonoBehaviour
{
    public string triggerObjectName;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains(triggerObjectName))
        {

            if (other.gameObject.name.Contains(triggerObjectName))
            {
                // The Defib scene is checked first, and the gymnasium scene is used only when no
                // Defib instance exists.
                if (DefibScene.instance != null)
                {
                    DefibScene.instance.EnablePlayerInSchool();
                }
                else if(GymnasiumScene.instance!=null)
                {
                    GymnasiumScene.instance.EnablePlayerInSchool();
                }
            }
        }
    }
}
