/*
 * Drives a soft mask's cutoff from a cooldown button's progress, so the mask tracks the cooldown
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {

        public CooldownButton cooldown;
        SoftMaskScript sauim;

        void Start()
        {
            if (cooldown == null)
            {
                Debug.LogError("Missing Cooldown Button assignment");
            }

            sauim = GetComponent<SoftMaskScript>();
        }

        void Update()
        {
            // Elapsed over timeout gives the fraction done; Lerp clamps it, so the cutoff stays
            // between 0 and 1.
            sauim.CutOff = Mathf.Lerp(0f, 1f, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
