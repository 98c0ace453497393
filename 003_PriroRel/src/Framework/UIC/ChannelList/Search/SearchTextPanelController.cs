using System.Collections.Generic;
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

        public ESearchMode Mode = ESearchMode.Off;
        public SearchState.ESearchMode SearchKind = SearchState.ESearchMode.EpgPrograms;

        /// <summary>
        /// The text typed into the panel.
        /// </summary>
        public string Text = "";

        public bool IsSearchMode { get { return Mode != ESearchMode.Off; } }

        /// <summary>
        /// RC starts a search by the remote's digits; EpgPrograms leaves it for the programme
        /// search, which waits for its text.
        /// </summary>
        public void SwitchSearchModeView(SearchState.ESearchMode state)
        {
            SearchKind = state;
            if (state == SearchState.ESearchMode.RC)
                Mode = ESearchMode.Single;
            else
            {
                Mode = ESearchMode.Off;
                Text = "";
            }
        }
    }
}
