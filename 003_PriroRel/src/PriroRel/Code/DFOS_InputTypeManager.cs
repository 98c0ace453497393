using System;
using UIC.ChannelList.Search;

namespace PriroRel.Code
{
    /// <summary>
    /// The platform's choice of what the remote's keys type into a search: digits or letters.
    /// </summary>
    static class DFOS_InputTypeManager
    {
        /// <summary>
        /// A desktop types with its keyboard, so it has no dialog to choose the keys' type.
        /// </summary>
        public static bool IsPossibleShowPopupKeyboardTypeDialog()
        {
            return false;
        }

        /// <summary>
        /// Without the dialog the panel keeps what it searches, and onResult gets that at once.
        /// </summary>
        public static void ShowPopupKeyboardTypeDialog(SearchTextPanelController panel, bool bChannelSearch, Action<SearchState.ESearchMode> onResult)
        {
            onResult(panel.SearchKind);
        }
    }
}
