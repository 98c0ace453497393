/*
 * A toolbar button with the "tv" image whose tap calls ToTV on the EpgListPanel it was built with.
 */
using PriroRel.UIEpg;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements.TopButtonsH
{
    /// <summary>
    /// Leaves the EPG panel for the TV picture.
    /// </summary>
    class TopButtonEpgPanelToTV : TopButtonBase
    {
        readonly EpgListPanel _Panel;

        public TopButtonEpgPanelToTV(IGroup group, TopButtonsParams p, EpgListPanel panel) : base(group, p, "tv")
        {
            _Panel = panel;
        }

        protected override void OnClick()
        {
            _Panel.ToTV();
        }
    }
}
