/*
 * Fills the example scroll view once at start with twenty cells whose messages read Cell 0 through
 * Cell 19.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01CellDto
    {
        public string Message;
    }

    public class Example01Scene : MonoBehaviour
    {
        [SerializeField] Example01ScrollView scrollView = default;

        void Start()
        {
            var cellDtoList = Enumerable.Range(0, 20)
                .Select(i => new Example01CellDto { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(cellDtoList);
        }
    }
}
