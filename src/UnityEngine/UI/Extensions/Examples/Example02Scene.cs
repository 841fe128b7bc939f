/*
 * Builds twenty cells labelled Cell 0 through Cell 19 and hands them to the second example's
 * scroll view at start.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02Scene : MonoBehaviour
    {
        [SerializeField] Example02ScrollView scrollView = default;

        void Start()
        {
            var cellDtoList = Enumerable.Range(0, 20)
                .Select(i => new Example02CellDto { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(cellDtoList);
        }
    }
}
