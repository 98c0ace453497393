using BaseTypes;

namespace BaseEngine
{
    /// <summary>
    /// What the player knows of the media it plays; 0 or null where it knows nothing.
    /// </summary>
    public class MediaProperties
    {
        public int m_Width;
        public int m_Height;
        /// <summary>
        /// Frames per second as text, e.g. "25" or "29.97".
        /// </summary>
        public string m_FrameRate;
        public Ratio m_AspectRatio;
        public int m_VideoPid;
        public int m_AudioPid;
        public int m_AudioChannels;
        /// <summary>
        /// Samples per second of the audio.
        /// </summary>
        public int m_AudioBitrate;
        /// <summary>
        /// Audio tracks to choose among.
        /// </summary>
        public int m_AudioStreams;
        public bool m_IsSubtitlesPresent;
    }
}
