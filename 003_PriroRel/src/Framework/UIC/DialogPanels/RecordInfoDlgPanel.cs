/*
 * Shows a recording's status as text lines, read once in the constructor. A stop line below them
 * is shown only while the current graph's recording is this same recording.
 */
using BaseEngine;
using CPC.Engines;
using CPC.Loc;
using Xamarin.Forms;

namespace UIC.DialogPanels
{
    /// <summary>
    /// A recording (the RecordProcessID in ObjectParam): its file, start, duration and size when
    /// the page opened, and a line that stops it while it records.
    /// </summary>
    public class RecordInfoDlgPanel : BaseDlgPanel
    {
        private readonly RecordProcessID _Record;
        private readonly Label _StopLine;

        public RecordInfoDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            // ObjectParam must hold a RecordProcessID, or this cast throws.
            _Record = (RecordProcessID)Params.ObjectParam;
            RecordStatus st = _Record.GetStatus();
            ViewCreator.AddText(st.m_FileName);
            ViewCreator.AddText(g.GetString("Text_Start") + ": " + st.m_UtcStartTime.ToLocalTime().ToString("g"));
            // The hh field is the TimeSpan's hours part, so a duration of 25 hours shows as 01.
            ViewCreator.AddText(g.GetString("Text_Duration") + ": " + st.m_Duration.ToString(@"hh\:mm\:ss"));
            ViewCreator.AddText(g.GetString("Text_Size") + ": " + (st.m_Size / (1024 * 1024)) + " MB");
            _StopLine = ViewCreator.AddButton(g.GetString("Button_Stop recording"), StopRecord);
            _StopLine.IsVisible = IsRecording();
        }

        private bool IsRecording()
        {
            return Main.GetCurrentGraph().IsAnyRecordingInGraph() == _Record;
        }

        private void StopRecord()
        {
            // It stops the graph only if the graph still records this recording, so a page left
            // open cannot stop a newer one. The line hides either way.
            if (IsRecording())
                Main.GetCurrentGraph().StopRecord();
            ViewCreator.SetVisible(_StopLine, false);
        }

        public override string GetCaption()
        {
            return g.GetString("Caption_Recording");
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }
    }
}
