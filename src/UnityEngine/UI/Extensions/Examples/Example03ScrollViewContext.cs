/*
 * State shared with the third example's cells: the selected index and a press callback.
 */
using System;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollViewContext
    {
        public int SelectedIndex; // Currently selected index
        public Action<Example03ScrollViewCell> OnPressedCell; // Callback
    }
}
