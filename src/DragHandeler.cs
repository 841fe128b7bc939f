/*
 * Lets a UI item be dragged with the pointer through the EventSystem drag interfaces, and
 * publishes the item in a static field while it moves. Turning off the CanvasGroup's
 * blocksRaycasts during the drag lets drop targets under the item receive pointer events. The item
 * needs a CanvasGroup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandeler :  MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static GameObject ItemBeingDragged;
    Vector3 startPos;
    Transform startParent;

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {

        ItemBeingDragged = gameObject;
        startPos = transform.position;
        startParent = transform.parent;
        GetComponent<CanvasGroup>().blocksRaycasts = false;

    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    #endregion

    #region IEndDragHandler implementation

    public void OnEndDrag(PointerEventData eventData)
    {
        // Cleared before the parent check, so ItemBeingDragged is null once any drag ends.
        ItemBeingDragged = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        // Snaps back when no slot took the item, so its parent is unchanged.
        if (transform.parent == startParent)
        {
            transform.position = startPos;
        }
    }

    #endregion
}
