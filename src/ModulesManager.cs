/*
 * Opens measurement modules by type. EnableModule switches the HUD canvas to camera space,
 * activates the first object in moduleType whose ModuleType tag matches, and records that object's
 * ModuleParent as the active module. SwitchCanvasToOverlay restores overlay mode.
 */
using UnityEngine;

public class ModulesManager : MonoBehaviour
{

    public static ModulesManager instance;
    public Canvas hudCanvas;
    public Camera camera;
    public GameObject[] moduleType;
    public ModuleParent activeModule;
    public Modules currentModule = Modules.NONE;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void EnableModule(Modules type)
    {
        // The counter limits activation to the first match, so duplicate tags do not open two
        // modules.
        int enabledCount=0;
        // The canvas switches even when no object matches; in that case activeModule keeps its old
        // value.
        SwitchCanvasToScreenSpace();
        for (int i = 0; i < moduleType.Length; i++)
        {
            // Every entry must carry a ModuleType component, or reading its type throws.
            if (moduleType[i].GetComponent<ModuleType>().type == type && enabledCount==0)
            {
                moduleType[i].SetActive(true);
                activeModule = moduleType[i].GetComponent<ModuleParent>();
                enabledCount++;
                
            }
        }
    }

    void SwitchCanvasToScreenSpace()
    {
        hudCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        hudCanvas.worldCamera = camera;
    }

    public void SwitchCanvasToOverlay()
    {
        hudCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
    }
}
