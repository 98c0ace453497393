using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// A channel's audio and subtitle streams, and the ones the user chose (indexes into
    /// m_LngStreams, -1 for none).
    /// </summary>
    public class ChannelMpeg
    {
        /// <summary>
        /// A stream of the channel; ID is the player's track id.
        /// </summary>
        public class LngStream
        {
            public int ID;
        }

        public List<LngStream> m_LngStreams = new List<LngStream>();
        public int m_rawCurrentSubtitle = -1;
        public int m_rawCurrentAudio = -1;

        public int GetSubtitlesIndexOrMinus()
        {
            return IndexOrMinus(m_rawCurrentSubtitle);
        }

        public int slowGetAudioIndex()
        {
            return IndexOrMinus(m_rawCurrentAudio);
        }

        private int IndexOrMinus(int i)
        {
            return i >= 0 && i < m_LngStreams.Count ? i : -1;
        }
    }
}
