/*
 * Base for modules: StartModule stores a callback and ModuleCompleted invokes it if one was given,
 * so overrides that skip base lose this.
 */
using UnityEngine;

public class ModuleParent : MonoBehaviour
{
    public bool baseEnableFillSlider;
    public System.Action    replyAction;
    public virtual void StartModule(System.Action callbackAction = null)
    {
        replyAction = callbackAction;
    }

    public virtual void ModuleCompleted()
    {
        if(replyAction != null)
        {
            replyAction();
        }
    }
}
