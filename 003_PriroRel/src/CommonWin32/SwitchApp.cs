using Microsoft.Win32;

namespace CommonWin32
{
    /// <summary>
    /// Starting the application with Windows.
    /// </summary>
    public static class SwitchApp
    {
        const string RunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

        /// <summary>
        /// Adds or removes the application in the current user's Run key.
        /// </summary>
        public static void SetStartup(bool en)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                if (en)
                    key.SetValue(CPC.Customization.GlobalCPC.AppFolderName, "\"" + CommonFunctions.GetMyExeName() + "\"");
                else
                    key.DeleteValue(CPC.Customization.GlobalCPC.AppFolderName, false);
            }
        }

        /// <summary>
        /// Starts the full TV program, MeldaTraNet.exe in the application folder; false when it
        /// could not be started.
        /// </summary>
        public static bool SwitchApplicationToMeldaTra()
        {
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(Tools.MyFolders.GetApplicationPath().GetPath(), "MeldaTraNet.exe"));
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
