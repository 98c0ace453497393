namespace EPG.Data
{
    /// <summary>
    /// The guide of one channel.
    /// </summary>
    public class EpgChannel
    {
        public BaseTypes.Channel OrigenalChannel;
        public EpgEventList Events = new EpgEventList();
    }
}
