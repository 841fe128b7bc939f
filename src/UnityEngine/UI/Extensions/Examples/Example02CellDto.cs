/*
 * Data for one cell of the second example: its message text.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }
}
