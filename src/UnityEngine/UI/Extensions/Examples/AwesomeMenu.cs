/*
 * Example menu that opens itself and tints its background and title by an awesomeness factor.
 */
#pragma warning disable 108,114,219

namespace UnityEngine.UI.Extensions.Examples
{
    public class AwesomeMenu : Menu<AwesomeMenu>
    {
        public Image Background;
        public Text Title;

        public static void Show(float awesomeness)
        {            
            AwesomeMenu.Open();
            // Each channel scales with the factor: 0.5 gives (64, 98, 17), with the fractions
            // truncated by the byte casts.
            Instance.Background.color = new Color32((byte)(129 * awesomeness), (byte)(197 * awesomeness), (byte)(34 * awesomeness), byte.MaxValue);
            Instance.Title.text = string.Format("This menu is {0:P} awesome", awesomeness);
        }

        public static void Hide()
        {
            AwesomeMenu.Close();
        }
    }
}
