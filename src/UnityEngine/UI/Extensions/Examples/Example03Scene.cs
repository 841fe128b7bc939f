/*
 * Builds twenty cells labelled Cell 0 through Cell 19 and hands them to the third example's scroll
 * view at start.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03Scene : MonoBehaviour
    {
        [SerializeField] Example03ScrollView scrollView = default;

        void Start()
        {
            var cellDtoList = Enumerable.Range(0, 20)
                .Select(i => new Example03CellDto { Message = "Cell " + i })
                .ToList();

            scrollView.UpdateData(cellDtoList);
        }
    }
}
