using BaseTypes;
using CPC.Engines;
using PriroRel.MyViews;
using UIC.AppWindows;
using UIC.PlatformDepended;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// The engine's channels, each as "number name" with its kind's picture, the given one marked
    /// and focused. Choosing closes the dialog and reports the channel's ID.
    /// </summary>
    public class PopupChannelSelectionDlg : PopupBaseDialog
    {
        public PopupChannelSelectionDlg(AppWindow wnd)
            : base(wnd)
        {
        }

        public void Show(ChannelID chID, SelectChannelEventHandler onSelect)
        {
            var rows = new StackLayout { Spacing = 0 };
            View focus = null;
            var channels = Main.Channels;
            foreach (Channel ch in channels)
            {
                Channel c = ch;
                bool marked = c.m_ID.CompareIDes(chID) == 0;
                FocusableGrid row = CreateRow(c.m_Number + " " + c.m_Caption, c.m_bRadio ? "radio" : "tv", marked, false, () =>
                {
                    if (bDisappearing)
                        return;
                    Close();
                    onSelect?.Invoke(c.m_ID);
                });
                rows.Children.Add(row);
                if (marked || focus == null)
                    focus = row;
            }
            if (ShowPopup(CreateList(CPC.Loc.g.GetString("Dialog_Channels"), rows, channels.Count, ListWidth), null) && focus != null)
                RequestFocus(focus);
        }
    }
}
