namespace EPG.Data
{
    /// <summary>
    /// The guide data, with the channel being watched.
    /// </summary>
    public class EpgDataStorage
    {
        public EpgChannel CurrentEpgChannel;
    }
}
