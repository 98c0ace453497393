using System;
using System.Collections.Generic;
using UIC.Actions;
using UIC.UIElementModels.TopButtons;

namespace UIC.ChannelList.Search
{
    /// <summary>
    /// The search panel of a toolbar: its buttons and its text box.
    /// </summary>
    public class SearchTextPanelController
    {
        public enum ESearchMode { Off, Single }

        public interface IPanel
        {
            ISearchText SearchText { get; }
            void GetButtons(List<ITopPanelItem> buttons);
        }

        public interface ISearchText
        {
            /// <summary>
            /// Takes the text box's width out of w.
            /// </summary>
            void ApplyWidth(ref double w);
        }

        public IPanel Panel;

        public bool IsSearchMode { get; private set; }

        /// <summary>
        /// Raised after the search opened (true) or closed (false).
        /// </summary>
        public event Action<bool> SearchModeChanged;

        /// <summary>
        /// Opens the search (any mode but Off) or closes it. The search starts empty whatever key
        /// opened it (firstKey, None for a button).
        /// </summary>
        public void SwitchSearchModeView(ESearchMode mode, MyKeycode firstKey)
        {
            bool on = mode != ESearchMode.Off;
            if (on == IsSearchMode)
                return;
            IsSearchMode = on;
            SearchModeChanged?.Invoke(on);
        }
    }
}
