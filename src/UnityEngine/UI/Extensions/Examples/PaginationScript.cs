/*
 * Clicking this element sends the assigned horizontal scroll snap to the screen numbered Page;
 * nothing happens when no snap is assigned.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions.Examples
{
    public class PaginationScript : MonoBehaviour, IPointerClickHandler
    {
        public HorizontalScrollSnap hss;
        public int Page = 0;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (hss != null)
            {
                hss.GoToScreen(Page);
            }
        }
    }
}
