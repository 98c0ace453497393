namespace UIC.UIElementModels.TopButtons
{
    /// <summary>
    /// An item of a toolbar that shows only while the toolbar has room for it.
    /// </summary>
    public interface ITopPanelItem
    {
        /// <summary>
        /// Takes the item's width out of w and shows the item when it fits and is wanted;
        /// otherwise hides it and leaves w. Returns whether the item is visible.
        /// </summary>
        bool ITopPanelItem_UpdateWidthPull(ref double w);

        /// <summary>
        /// Sizes the item again after the sizes of Dimentions changed.
        /// </summary>
        void ITopPanelItem_UpdateAfterScale();

        /// <summary>
        /// Focuses the item if it is visible; false if it is not.
        /// </summary>
        bool ITopPanelItem_RequestFocusIfVisible();

        void OnDestroy();
    }
}
