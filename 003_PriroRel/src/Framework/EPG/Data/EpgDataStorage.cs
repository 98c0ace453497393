using System.Collections.Generic;

namespace EPG.Data
{
    /// <summary>
    /// The guide data, with the channel being watched.
    /// </summary>
    public class EpgDataStorage
    {
        public EpgChannel CurrentEpgChannel;

        /// <summary>
        /// The guide of each channel, replaced by the TV engine when it loads.
        /// </summary>
        internal List<EpgChannel> Channels = new List<EpgChannel>();

        /// <summary>
        /// The guide of the channel, or null.
        /// </summary>
        public EpgChannel GetChannel(BaseTypes.ChannelID id)
        {
            return Channels.Find(c => c.OrigenalChannel != null && c.OrigenalChannel.m_ID.CompareIDes(id) == 0);
        }

        /// <summary>
        /// The language in which the guide's texts are read.
        /// </summary>
        public BaseTypes.LanguageID MainBaseDefaultLanguage = BaseTypes.LanguageID.Default();
    }
}
