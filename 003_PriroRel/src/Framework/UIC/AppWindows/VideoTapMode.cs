namespace UIC.AppWindows
{
    /// <summary>
    /// How a window answers taps on the picture.
    /// </summary>
    public class VideoTapMode
    {
        /// <summary>
        /// A second tap on the picture opens the channel list (the first shows the OSD).
        /// </summary>
        public bool bOpenChannelListBySecondTap;
    }
}
