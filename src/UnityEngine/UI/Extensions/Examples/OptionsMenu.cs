/*
 * Example menu whose button opens AwesomeMenu, using the slider's current value as the
 * awesomeness.
 */
#pragma warning disable 108,114,219

namespace UnityEngine.UI.Extensions.Examples
{
    public class OptionsMenu : SimpleMenu<OptionsMenu>
    {
        public Slider Slider;

        public void OnMagicButtonPressed()
        {
            AwesomeMenu.Show(Slider.value);
        }
    }
}
