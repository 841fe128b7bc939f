/*
 * When a collider whose name contains the configured text enters this trigger, it opens the
 * defibrillator module in whichever of the two scene singletons exists.
 */
using UnityEngine;

public class DefibKidTrigger : MonoBehaviour
{

    public string triggerObjectName;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains(triggerObjectName))
        {
            // The Defib scene is checked first, and the gymnasium scene is used only when no Defib
            // instance has registered.
            if (DefibScene.instance != null)
            {
                DefibScene.instance.EnableDefibModule();
            }
            else if (GymnasiumScene.instance != null)
            {
                GymnasiumScene.instance.EnableDefibModule();
            }

        }
    }
}
