/*
 * Builds a read-only page about the channel now playing. The constructor reads the current channel
 * once and adds one text line per fact through the view creator, so the lines show the values as
 * they were when the page was made.
 */
using BaseTypes;
using CPC.Engines;
using CPC.Loc;

namespace UIC.DialogPanels
{
    /// <summary>
    /// The format of the channel playing: TV or radio, bitrate, signal and quality, and the
    /// playback's error, if any.
    /// </summary>
    public class ChannelFormatDlgPanel : BaseDlgPanel
    {
        public ChannelFormatDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            // With no current channel the page shows only its caption, and the status error line
            // is skipped too.
            if (ch == null)
                return;
            ViewCreator.AddText(ch.m_Number + " " + ch.m_Caption);
            ViewCreator.AddText(ch.m_bRadio ? g.GetString("Text_Radio") : g.GetString("Text_TV"));
            ViewCreator.AddText(ch.m_Bitrate + " kbit/s");
            ViewCreator.AddText(g.GetString("Text_Signal") + ": " + ch.m_SignalLevel + "%, " + g.GetString("Text_Quality") + ": " + ch.m_SignalQuality + "%");
            GraphStatus st = GraphStatus.g_CurrentStatus;
            // The error line is added only when a status exists and reports an error.
            if (st != null && st.IsError)
                ViewCreator.AddText(st.ErrorText);
        }

        public override string GetCaption()
        {
            return g.GetString("Caption_Channel format");
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }
    }
}
