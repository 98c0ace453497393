using UIC.AppWindows;
using UIC.ChannelList.Search;
using UIC.Layouts;
using UIC.UIElementModels;

namespace UIC.RightSide.UicEpg
{
    /// <summary>
    /// The toolbar over the EPG list, with a search in the programmes.
    /// </summary>
    public class EpgListButtonsAndSearchLayout : ToolBarLayoutBase
    {
        public EpgListButtonsAndSearchLayout(IButtonsAndSearchLayoutOwner owner, IGroup group, AppWindow wnd) : base(owner, group, wnd)
        {
            SearchTextPanelController = new SearchTextPanelController();
        }
    }
}
