/*
 * A scroll view whose cells report presses through a shared context. Awake subscribes
 * UpdatePosition to the position controller and installs the context. UpdateData replaces the
 * items and redraws them, and a press scrolls to the pressed item and selects it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollView : FancyScrollView<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        void Awake()
        {
            base.Awake();

            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            // Cells receive the context only when UpdatePosition first creates them, so it has to
            // be set before the first UpdateData.
            SetContext(new Example02ScrollViewContext { OnPressedCell = OnPressedCell });
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;

            scrollPositionController.SetDataCount(cellData.Count);

            UpdateContents();
        }

        /// <summary>
        /// The pressed cell becomes the selection and the view scrolls to it.
        /// </summary>
        void OnPressedCell(Example02ScrollViewCell cell)
        {
            scrollPositionController.ScrollTo(cell.DataIndex, 0.4f);
            context.SelectedIndex = cell.DataIndex;
            UpdateContents();
        }
    }
}
