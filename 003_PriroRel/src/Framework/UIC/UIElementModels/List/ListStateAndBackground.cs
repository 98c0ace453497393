namespace UIC.UIElementModels.List
{
    /// <summary>
    /// Which item of a list is selected (has the cursor) and which is marked (such as the channel
    /// playing or the programme on air); the items' backgrounds follow them.
    /// </summary>
    public class ListStateAndBackground
    {
        public ListItemBaseModel SelectedItem { get; private set; }
        public ListItemBaseModel MarkedItem { get; private set; }

        /// <summary>
        /// Selects item (null selects nothing); with update the old and new items repaint.
        /// </summary>
        public void OnSelect(ListItemBaseModel item, bool update)
        {
            ListItemBaseModel old = SelectedItem;
            SelectedItem = item;
            if (update)
                Repaint(old, item);
        }

        public void OnMarkedItem(ListItemBaseModel item, bool update)
        {
            ListItemBaseModel old = MarkedItem;
            MarkedItem = item;
            if (update)
                Repaint(old, item);
        }

        static void Repaint(ListItemBaseModel old, ListItemBaseModel item)
        {
            if (old != null && old != item)
                old.UpdateBackgroundColor();
            if (item != null)
                item.UpdateBackgroundColor();
        }
    }
}
