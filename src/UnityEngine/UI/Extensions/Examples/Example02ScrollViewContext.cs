/*
 * State shared with the second example's cells: the selected index and a press callback.
 */
using System;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewContext
    {
        public int SelectedIndex; // Currently selected index
        public Action<Example02ScrollViewCell> OnPressedCell; // Callback
    }
}
