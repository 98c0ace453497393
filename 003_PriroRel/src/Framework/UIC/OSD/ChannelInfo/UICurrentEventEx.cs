using EPG.Data;

namespace UIC.OSD.ChannelInfo
{
    /// <summary>
    /// A programme of the guide as the channel info shows it.
    /// </summary>
    public class UICurrentEventEx
    {
        public readonly EpgEvent Event;

        public UICurrentEventEx(EpgEvent e)
        {
            Event = e;
        }
    }
}
