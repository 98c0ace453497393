namespace UIC.ChannelList
{
    /// <summary>
    /// The model of a channel list view.
    /// </summary>
    public class ChannelListModel
    {
    }
}
