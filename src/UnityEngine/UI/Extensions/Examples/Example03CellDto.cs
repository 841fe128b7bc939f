/*
 * Data for one cell of the third example: its message text.
 */
namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03CellDto
    {
        public string Message;
    }
}
