/*
 * Moves this RectTransform by each pointer delta while dragging, then snaps it back on drag end to
 * the position it had in Awake. Both handlers take BaseEventData, the argument EventTrigger
 * entries pass.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Draging : MonoBehaviour
{
    public static Draging instant;
    RectTransform rect;
   Vector3 StartPo;
    public void Awake()
    {
        instant = this;
        rect = GetComponent<RectTransform>();
        StartPo = rect.position;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void OnUIDrag(BaseEventData eventData)
    {

            
        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
        {
            return;
        }
        Vector3 pos = rect.position;

        

            // Adding the delta keeps the offset between the pointer and the item where the drag
            // began.
            pos.x += ped.delta.x;
            pos.y += ped.delta.y;
        
            rect.position = pos;
       
    }

    public void OnUIEndDrag(BaseEventData eventData)
    {

        PointerEventData ped = eventData as PointerEventData;
        if (ped == null)
        {
            return;
        }
        rect.position = StartPo;
    }
}
