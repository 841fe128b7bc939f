/*
 * Scroll view for the first example: the position controller's updates move the view, and
 * UpdateData replaces the cell list, tells the controller the new count and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01ScrollView : FancyScrollView<Example01CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        void Awake()
        {
            base.Awake();

            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example01CellDto> data)
        {
            cellData = data;

            scrollPositionController.SetDataCount(cellData.Count);

            UpdateContents();
        }
    }
}
