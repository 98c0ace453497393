namespace UIC.ChannelList.Search
{
    /// <summary>
    /// What a search panel searches.
    /// </summary>
    public static class SearchState
    {
        /// <summary>
        /// The guide's programmes by their text, or a channel by the digits of the remote
        /// control.
        /// </summary>
        public enum ESearchMode { EpgPrograms, RC }
    }
}
