using BaseTypes;

namespace ChList
{
    /// <summary>
    /// The channel list: the TV engine's channels.
    /// </summary>
    public class ChannelList
    {
        public static ChannelList _m = new ChannelList();

        /// <summary>
        /// The channel with the ID, or null when the list has none.
        /// </summary>
        public Channel FindChannel(ChannelID id)
        {
            return CPC.Engines.Main.Channels.Find(c => c.m_ID.CompareIDes(id) == 0);
        }
    }
}
