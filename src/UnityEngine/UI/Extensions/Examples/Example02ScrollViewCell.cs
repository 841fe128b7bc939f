namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// A cell of Example02ScrollView: shows its item's message and hands a press of its button to the
    /// context.
    /// </summary>
    public class Example02ScrollViewCell : FancyScrollViewCell<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] Text message = default;
        [SerializeField] Button button = default;
        Example02ScrollViewContext context;

        void Awake()
        {
            button.onClick.AddListener(() => context.OnPressedCell(this));
        }

        public override void SetContext(Example02ScrollViewContext context)
        {
            this.context = context;
        }

        public override void UpdateContent(Example02CellDto itemData)
        {
            message.text = itemData.Message;
        }
    }
}
