namespace UIC.AppWindows
{
    /// <summary>
    /// The kinds of window the program opens, and what each one's header holds. Only the main
    /// window shows the TV, so only it has the main menu and the TV's buttons.
    /// </summary>
    public static class MultiAppWindow
    {
        /// <summary>
        /// Which window of the program this is.
        /// </summary>
        public enum EWCID { Main, VideoEpg, VideoArchive, LeftMenuControl }

        /// <summary>
        /// Whether the window's header shows the main menu; the others show their caption.
        /// </summary>
        public static bool IsNeedMenu(EWCID id)
        {
            return id == EWCID.Main;
        }

        public static bool IsLockButton(EWCID id)
        {
            return id == EWCID.Main;
        }

        /// <summary>
        /// The indicators of an update and of a running recording.
        /// </summary>
        public static bool IsRecordAndUpdateButtons(EWCID id)
        {
            return id == EWCID.Main;
        }
    }
}
