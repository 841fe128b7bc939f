/*
 * Asks the module manager to switch its canvas to overlay mode whenever this component is
 * disabled.
 */
using UnityEngine;

public class EnableScreenSpaceOverlayOnDisable : MonoBehaviour {

    private void OnDisable()
    {
        if (gameObject != null)
        {
            ModulesManager.instance.SwitchCanvasToOverlay();
        }
    }
}
