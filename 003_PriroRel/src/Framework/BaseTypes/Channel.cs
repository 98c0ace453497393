namespace BaseTypes
{
    /// <summary>
    /// Identifies a channel by its number.
    /// </summary>
    public class ChannelID
    {
        private readonly int _Number;

        public ChannelID(int number)
        {
            _Number = number;
        }

        /// <summary>
        /// 0 when both name the same channel; otherwise their order (a null ID comes first).
        /// </summary>
        public int CompareIDes(ChannelID other)
        {
            return other == null ? 1 : _Number.CompareTo(other._Number);
        }

        /// <summary>
        /// The tuner device the channel comes from; 0 for the TV engine's own sources.
        /// </summary>
        public int m_DevID;

        /// <summary>
        /// The channel's number.
        /// </summary>
        public int Number { get { return _Number; } }
    }

    /// <summary>
    /// What every channel has: its ID and name.
    /// </summary>
    public class Channel0
    {
        public ChannelID m_ID;
        public string m_Caption;
    }

    /// <summary>
    /// A TV or radio channel of the engine.
    /// </summary>
    public class Channel : Channel0
    {
        public int m_Number;
        public bool m_bRadio;
        /// <summary>
        /// The logo file's name without ".png", in the channel logo folder; empty for none.
        /// </summary>
        public string m_LogoName;
        /// <summary>
        /// The file path or URL that plays the channel; empty for none.
        /// </summary>
        public string m_Source;
        /// <summary>
        /// 0-100.
        /// </summary>
        public int m_SignalLevel;
        public int m_SignalQuality;
        /// <summary>
        /// kbit/s.
        /// </summary>
        public int m_Bitrate;

        /// <summary>
        /// The picture's zoom in percent; 100 fits it to the video panel.
        /// </summary>
        public int m_Zoom = 100;
        public Ratio m_Ratio = Ratio.Unknow();
        public ETunerType m_TunerType;
        /// <summary>
        /// The channel's audio and subtitle streams and the user's choice among them; null while
        /// the engine knows none (channels of the data file).
        /// </summary>
        public ChannelMpeg Mpeg;

        /// <summary>
        /// The source of a channel whose address is given only when it plays.
        /// </summary>
        public const string CHANNEL_DELAYED_URL = "<delayed>";

        /// <summary>
        /// Whether a player can open the source: an empty one (nothing to play), an absolute
        /// path or an absolute URL. A relative path, which no folder completes, and the delayed
        /// marker are not.
        /// </summary>
        public static bool IsReadableUrl(string url)
        {
            return string.IsNullOrEmpty(url) || System.Uri.TryCreate(url, System.UriKind.Absolute, out _);
        }
    }
}
