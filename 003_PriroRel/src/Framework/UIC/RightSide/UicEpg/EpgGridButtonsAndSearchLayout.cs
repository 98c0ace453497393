using UIC.AppWindows;
using UIC.ChannelList.Search;
using UIC.Layouts;
using UIC.UIElementModels;

namespace UIC.RightSide.UicEpg
{
    /// <summary>
    /// The toolbar over the EPG grid, with a search in the programmes.
    /// </summary>
    public class EpgGridButtonsAndSearchLayout : ToolBarLayoutBase
    {
        /// <summary>
        /// groupOverlayed is the group over the owner's layout when the buttons went into the
        /// window's header; the search panel has no view of its own here, so it stays empty.
        /// </summary>
        public EpgGridButtonsAndSearchLayout(IButtonsAndSearchLayoutOwner owner, IGroup group, IGroup groupOverlayed, AppWindow wnd) : base(owner, group, wnd)
        {
            SearchTextPanelController = new SearchTextPanelController();
        }
    }
}
