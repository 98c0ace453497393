using System.Linq;
using BaseTypes;
using CPC.Engines;
using EPG;
using EPG.Data;
using UIC.UIElementModels;
using Xamarin.Forms;

namespace UIC.DialogPanels
{
    /// <summary>
    /// The guide of the channel playing as a list, a programme a line ("start time  name"), with
    /// the page's buttons under it.
    /// </summary>
    public class EpgDlgPanel : BaseDlgPanel
    {
        private readonly Grid _View = new Grid();
        public readonly ListView List = new ListView();
        private readonly string _Caption = "";

        public EpgDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            EpgChannel epg = ch == null ? null : EpgInstance.MainStorage.GetChannel(ch.m_ID);
            if (ch != null)
                _Caption = ch.m_Caption;
            List.ItemsSource = epg == null ? new string[0] : epg.Events.Events.Select(e => e.UtcTimeAsDT.ToLocalTime().ToString("t") + "  " + e.Text.Name).ToArray();
            var group = new MyGridGroupVert(_View);
            group.AddStarChild(List);
            ViewCreator.AddButtonsTo(this, group);
        }

        public override string GetCaption()
        {
            return _Caption;
        }

        public override object GetViewObjectForListMode()
        {
            return _View;
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }
    }
}
