namespace CPC.Customization
{
    /// <summary>
    /// Values that customize the application.
    /// </summary>
    public static class GlobalCPC
    {
        /// <summary>
        /// Name of the application's folders under the user and machine data folders.
        /// </summary>
        public static string AppFolderName = "PriroRel";

        /// <summary>
        /// Screenshots made for a store hide what they must not show, such as the channel logos
        /// in RU_LOGOS.
        /// </summary>
        public enum EScreenShotMode { None, RU_LOGOS }
        public static EScreenShotMode ScreenShortMode = EScreenShotMode.None;

        /// <summary>
        /// The platform the application runs on; the loader sets it at start.
        /// </summary>
        public static ECpcPlatform CpcPlatform;

        /// <summary>
        /// A Windows platform: UWP, Win32 or Windows Forms (WPF counts as UWP on the desktop).
        /// </summary>
        public static bool IsAnyWindowsCpcPlatform
        {
            get { return (CpcPlatform & (ECpcPlatform.Uwp | ECpcPlatform.Win32 | ECpcPlatform.WinForms)) != 0; }
        }
    }
}
