namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// A cell of Example03ScrollView: shows its item's message and hands a press of its button to the
    /// context.
    /// </summary>
    public class Example03ScrollViewCell : FancyScrollViewCell<Example03CellDto, Example03ScrollViewContext>
    {
        [SerializeField] Text message = default;
        [SerializeField] Button button = default;
        Example03ScrollViewContext context;

        void Awake()
        {
            button.onClick.AddListener(() => context.OnPressedCell(this));
        }

        public override void SetContext(Example03ScrollViewContext context)
        {
            this.context = context;
        }

        public override void UpdateContent(Example03CellDto itemData)
        {
            message.text = itemData.Message;
        }
    }
}
