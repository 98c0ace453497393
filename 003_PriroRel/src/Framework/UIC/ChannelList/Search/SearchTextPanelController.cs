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
    }
}
