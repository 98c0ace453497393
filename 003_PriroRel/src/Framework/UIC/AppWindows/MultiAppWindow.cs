namespace UIC.AppWindows
{
    /// <summary>
    /// The kinds of windows the program opens.
    /// </summary>
    public static class MultiAppWindow
    {
        /// <summary>
        /// Which window of the program this is: the main one, the guide or archive windows over
        /// a video, or a window that only holds a left menu page.
        /// </summary>
        public enum EWCID { Main, VideoEpg, VideoArchive, LeftMenuControl }
    }
}
