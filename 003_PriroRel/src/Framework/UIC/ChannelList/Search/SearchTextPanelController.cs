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

        /// <summary>
        /// Who the panel's menu button asks for the search's options.
        /// </summary>
        public interface ISearchTextPanelOwner
        {
            void ISearchTextPanelOwner_OnMenu();
        }

        public ISearchTextPanelOwner Owner;

        public ESearchMode Mode { get; private set; } = ESearchMode.Off;
        public SearchState.ESearchMode SearchKind = SearchState.ESearchMode.EpgPrograms;

        /// <summary>
        /// The text typed into the panel.
        /// </summary>
        public string Text = "";

        public bool IsSearchMode { get { return Mode != ESearchMode.Off; } }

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
            if (mode == Mode)
                return;
            Mode = mode;
            Text = "";
            SearchModeChanged?.Invoke(IsSearchMode);
        }

        /// <summary>
        /// RC starts a search by the remote's digits; EpgPrograms leaves it for the programme
        /// search, which waits for its text.
        /// </summary>
        public void SwitchSearchModeView(SearchState.ESearchMode state)
        {
            SearchKind = state;
            SwitchSearchModeView(state == SearchState.ESearchMode.RC ? ESearchMode.Single : ESearchMode.Off, MyKeycode.None);
        }
    }
}
