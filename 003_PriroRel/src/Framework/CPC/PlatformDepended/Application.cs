using System;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// The application on its platform; the host sets _m at start.
    /// </summary>
    public static class Application
    {
        public static IApplicationFunctions _m;

        /// <summary>
        /// Ends the application; without a platform the process ends.
        /// </summary>
        public static void FinalTerminateApp()
        {
            if (_m != null)
                _m.FinalTerminateApp();
            else
                Environment.Exit(1);
        }

        /// <summary>
        /// The window that native dialogs belong to; none without a platform.
        /// </summary>
        public static IntPtr GetMainWinHandleForDialogs()
        {
            return _m != null ? _m.GetMainWinHandleForDialogs() : IntPtr.Zero;
        }
    }
}
