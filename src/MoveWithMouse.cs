using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drag for the modules' tools: while enabled, a pointer drag moves the tool with the pointer at
/// dragScale times its start size; mouseEntered is true while the pointer is over it.
/// </summary>
public class MoveWithMouse : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler
{
    public float dragScale = 1.2f;
    [HideInInspector]
    public bool mouseEntered;
    Vector3 startScale;

    void Awake()
    {
        startScale = transform.localScale;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        mouseEntered = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouseEntered = false;
    }

    /// <summary>
    /// Adds the pointer delta to the position, as the dentist tools do; the larger scale stays until
    /// ResetScale.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        transform.localScale = startScale * dragScale;
        transform.position += (Vector3)eventData.delta;
    }

    public void ResetScale()
    {
        transform.localScale = startScale;
    }
}
