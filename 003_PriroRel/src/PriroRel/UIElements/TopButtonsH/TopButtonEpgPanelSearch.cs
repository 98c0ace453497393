using UIC.Actions;
using UIC.ChannelList.Search;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements.TopButtonsH
{
    /// <summary>
    /// Opens the search of a toolbar, and closes it while it is open.
    /// </summary>
    class TopButtonEpgPanelSearch : TopButtonBase
    {
        readonly SearchTextPanelController _Controller;

        public TopButtonEpgPanelSearch(IGroup group, TopButtonsParams p, SearchTextPanelController controller) : base(group, p, "search")
        {
            _Controller = controller;
        }

        protected override void OnClick()
        {
            _Controller.SwitchSearchModeView(_Controller.IsSearchMode ? SearchTextPanelController.ESearchMode.Off : SearchTextPanelController.ESearchMode.Single, MyKeycode.None);
        }
    }
}
