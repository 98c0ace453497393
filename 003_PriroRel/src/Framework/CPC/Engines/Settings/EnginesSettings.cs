namespace CPC.Engines.Settings
{
    /// <summary>
    /// Settings of the playback engines.
    /// </summary>
    public static class EnginesSettings
    {
        public static bool bEnableSubtitles = true;

        /// <summary>
        /// Record folders: the primary one and a second one; empty when not set.
        /// </summary>
        public class RecordSettings
        {
            public string m_Folder = "";
            public string m_SecondFolder = "";
        }
        public static RecordSettings Record = new RecordSettings();

        public class TimeShiftSettings
        {
            /// <summary>
            /// The engine keeps a time-shift buffer of what plays, so it can pause and go back.
            /// </summary>
            public bool IsTimeshiftEnabled = true;
        }
        public static TimeShiftSettings TimeShift = new TimeShiftSettings();
    }
}
