namespace UIC.ChannelList
{
    /// <summary>
    /// How a channel list marks the channel playing: with the now-programme as description, or
    /// without it.
    /// </summary>
    public enum ETreeLayoutStyle { MarkPlaying, MarkPlayingWithoutDescr }

    /// <summary>
    /// How a channel list lays out the channels it is given.
    /// </summary>
    public class ChannelListViewSetNodesParams
    {
        public ETreeLayoutStyle LogoStyle;
        public bool LogoPresent;
        public bool IsDescrPresent;
        /// <summary>
        /// The list takes the focus.
        /// </summary>
        public bool Focusable;
    }
}
