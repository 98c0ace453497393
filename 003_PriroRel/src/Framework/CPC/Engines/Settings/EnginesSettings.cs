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
    }
}
