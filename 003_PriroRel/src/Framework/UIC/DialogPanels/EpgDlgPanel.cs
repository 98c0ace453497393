using CPC.Loc;
using UIC.ChannelList;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace UIC.DialogPanels
{
    /// <summary>
    /// The guide's page: the engine's channels, each with its programme on air and how far it
    /// has run; a tap plays the channel, and the EPG panel beside it follows. The page's buttons
    /// go under the list.
    /// </summary>
    public class EpgDlgPanel : BaseDlgPanel
    {
        private readonly Grid _View = new Grid();
        private readonly ChannelListModel _List;

        public EpgDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            _List = new ChannelListModel(OwnerAppWindow);
            var group = new MyGridGroupVert(_View);
            group.AddStarChild((View)_List.GetViewObject());
            ViewCreator.AddButtonsTo(this, group);
        }

        public override string GetCaption()
        {
            return g.GetString("Caption_Guide");
        }

        public override object GetViewObjectForListMode()
        {
            return _View;
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }

        public override ChList.Node GetCurrentNodeIfChannelList()
        {
            return OwnerAppWindow.ChannelListState.CurrentNode;
        }

        public override void BeforeDestroy()
        {
            _List.OnDestroy();
        }
    }
}
