using BaseTypes;
using UIC.Helpers;

namespace UIC.ChannelList
{
    /// <summary>
    /// The platform's list of a channel list model: one row per node of the model, in the
    /// model's order, so a row's index is its node's.
    /// </summary>
    public interface IChannelListView
    {
        /// <summary>
        /// Makes the rows for the model's nodes.
        /// </summary>
        void SetNodes2(ChannelListViewSetNodesParams p);
        /// <summary>
        /// The row with the cursor, or -1.
        /// </summary>
        int GetFocusedIndex();
        /// <summary>
        /// Puts the cursor on the row; an index out of the list takes it away.
        /// </summary>
        void MarkFocusedIndexValue(int index);
        void ScrollToPosition2(int index, bool smooth, EEnsureVisibleMode evm);
        int GetPageUpDownCount();
        /// <summary>
        /// Marks the row of the channel playing; -1 marks none.
        /// </summary>
        void SetSpecialItemMark(int index);
        /// <summary>
        /// The rows read their programme on air again.
        /// </summary>
        void RefreshGuideTimer();
        /// <summary>
        /// The node's row reads its attributes again; null for every row.
        /// </summary>
        void UpdateChannelAttrs(ChList.Node node);
        void UpdateChannelLogo(ChannelID id);
        void RequestFocus();
        void OnDestroy();
    }
}
