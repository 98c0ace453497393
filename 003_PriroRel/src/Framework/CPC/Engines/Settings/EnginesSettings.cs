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

        /// <summary>
        /// How long a network source is buffered before it plays.
        /// </summary>
        public static int BufferingMS = 1000;

        /// <summary>
        /// The LibVLC player: hardware decoding, the sound output it uses (a LibVLC audio output
        /// such as "pulse"; empty: its own choice), and no picture or no sound output at all (for
        /// a machine without a display or a sound card).
        /// </summary>
        public class LibVlcSettings
        {
            public bool bUseHardware = true;
            public string AudioDevice = "";
            public bool bNoVideoOutput;
            public bool bNoAudioOutput;
        }
        public static LibVlcSettings LibVlc = new LibVlcSettings();

        /// <summary>
        /// The engine that plays the channels' sources.
        /// </summary>
        public static EPlaybackEngineType PlaybackEngineType = EPlaybackEngineType.LibVlcPlayer;
    }
}
