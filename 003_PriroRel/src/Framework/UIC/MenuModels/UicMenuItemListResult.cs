namespace UIC.MenuModels
{
    /// <summary>
    /// A context menu to show: its items and the channel or video it is for.
    /// </summary>
    public class UicMenuItemListResult
    {
        public readonly UicMenuItemList List;

        /// <summary>
        /// The channel the menu is for; null for none.
        /// </summary>
        public readonly ChList.Node Node;

        /// <summary>
        /// The video the menu is for; null for none.
        /// </summary>
        public BaseEngine.GraphID GraphID;

        public UicMenuItemListResult(UicMenuItemList list, ChList.Node node = null)
        {
            List = list;
            Node = node;
        }
    }
}
