using CPC.Engines;

namespace UIC.ChannelList
{
    /// <summary>
    /// A window's place in the channel list.
    /// </summary>
    public class ChannelListState
    {
        /// <summary>
        /// The node of the channel playing; null while none plays.
        /// </summary>
        public ChList.Node CurrentNode
        {
            get
            {
                BaseTypes.Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
                return ch == null ? null : Main.GetNode(ch);
            }
        }
    }
}
