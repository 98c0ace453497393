using PriroRel.UIEpg;
using UIC.ChannelList.Search;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements.TopButtonsH
{
    /// <summary>
    /// Opens the menu of the EPG panel's guide.
    /// </summary>
    class TopButtonEpgPanelMenu : TopButtonBase
    {
        readonly EpgListPanel _Panel;

        /// <summary>
        /// The menu stands beside the toolbar's search panel; it needs nothing of it.
        /// </summary>
        public TopButtonEpgPanelMenu(IGroup group, TopButtonsParams p, EpgListPanel panel, SearchTextPanelController.IPanel searchPanel) : base(group, p, "menu")
        {
            _Panel = panel;
        }

        protected override void OnClick()
        {
            _Panel.ShowMenu(this);
        }
    }
}
