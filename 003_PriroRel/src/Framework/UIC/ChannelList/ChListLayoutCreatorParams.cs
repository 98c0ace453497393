namespace UIC.ChannelList
{
    /// <summary>
    /// What a channel list's rows show besides the channel's name: its logo, and the programme
    /// on air as description.
    /// </summary>
    public class ChListLayoutCreatorParams
    {
        public bool LogoPresent = true;
        public bool DescrPresent = true;

        /// <summary>
        /// Set when the list's style shows no description whatever DescrPresent says.
        /// </summary>
        public bool _bNoDescription;

        public void OnChangeLauout(bool logoPresent, bool descrPresent)
        {
            LogoPresent = logoPresent;
            DescrPresent = descrPresent;
        }

        public bool IsDescriptionShown { get { return DescrPresent && !_bNoDescription; } }
    }
}
