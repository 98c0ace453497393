using System;
using System.IO;

namespace CommonWin32
{
    /// <summary>
    /// Desktop shortcut to the application.
    /// </summary>
    public static class Shortcut
    {
        /// <summary>
        /// Writes &lt;exe name&gt;.url on the desktop, pointing at the executable and using its icon.
        /// </summary>
        public static void CreateProgTV3()
        {
            string exe = CommonFunctions.GetMyExeName();
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            File.WriteAllText(Path.Combine(desktop, Path.GetFileNameWithoutExtension(exe) + ".url"),
                "[InternetShortcut]\r\nURL=" + new Uri(exe).AbsoluteUri + "\r\nIconFile=" + exe + "\r\nIconIndex=0\r\n");
        }
    }
}
