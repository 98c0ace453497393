using System.IO;
using Tools;

namespace CPC
{
    /// <summary>
    /// Settings of the user interface's windows, and the UI ini file that keeps the settings in
    /// the data folder.
    /// </summary>
    public static class UIOptions
    {
        /// <summary>
        /// How the main window comes up: where it was left (Last), as a normal window at its
        /// default place, or full screen.
        /// </summary>
        public enum EStartupWindowPosition { Last, Normal, Fullscreen }
        public static EStartupWindowPosition StartupWindowPosition;

        static IniFile _Ini;

        /// <summary>
        /// UIOptions.ini in the data folder, read when first used.
        /// </summary>
        public static IniFile Ini
        {
            get
            {
                if (_Ini == null)
                    _Ini = new IniFile(Path.Combine(PlatformDepended.FileSystem.GetDefaultAppDataFolder().GetPath(), "UIOptions.ini"));
                return _Ini;
            }
        }
    }
}
