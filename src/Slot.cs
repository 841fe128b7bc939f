/*
 * Drop target that accepts a dragged item only while it is empty, reparenting
 * DragHandeler.ItemBeingDragged under itself; item returns the first child or null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler {

	public void OnDrop(PointerEventData eventData)
	{
		if (!item) {
			DragHandeler.ItemBeingDragged.transform.SetParent (transform);
		}
	}
	public GameObject item
	{
		get{
			if (transform.childCount > 0) {
				return transform.GetChild (0).gameObject;
			}
			return null;
		}
	}
}
