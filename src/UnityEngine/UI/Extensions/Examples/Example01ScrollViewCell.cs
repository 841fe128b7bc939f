namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// A cell of Example01ScrollView, showing its item's message.
    /// </summary>
    public class Example01ScrollViewCell : FancyScrollViewCell<Example01CellDto>
    {
        [SerializeField] Text message = default;

        public override void UpdateContent(Example01CellDto itemData)
        {
            message.text = itemData.Message;
        }
    }
}
