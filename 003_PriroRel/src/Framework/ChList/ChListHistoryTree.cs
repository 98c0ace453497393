namespace ChList
{
    /// <summary>
    /// The tree of channels watched before, as the channel list page shows it.
    /// </summary>
    public static class ChListHistoryTree
    {
        /// <summary>
        /// The node chosen in the tree; null while none is.
        /// </summary>
        public static Node Selected;

        public static bool IsSelected()
        {
            return Selected != null;
        }
    }
}
