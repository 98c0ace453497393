using System;
using System.IO;

namespace CommonWin32
{
    /// <summary>
    /// Installation settings left by the installer next to the executable: Installation.ini with
    /// Key=Value lines (DataFolderMode, DataFolder, CustomID).
    /// </summary>
    public static class InstallationIni
    {
        public enum EDataFolderMode { AllUsers, PerUser, ParamPath, Portable }

        const string FileName = "Installation.ini";
        static EDataFolderMode? _SetMode;

        /// <summary>
        /// The mode set while running wins over the file; without either, AllUsers.
        /// </summary>
        public static EDataFolderMode GetDataPathMode(string approot)
        {
            if (_SetMode != null)
                return _SetMode.Value;
            EDataFolderMode m;
            return Enum.TryParse(Read(approot, "DataFolderMode"), true, out m) ? m : EDataFolderMode.AllUsers;
        }

        public static void SetDataPathMode(EDataFolderMode m)
        {
            _SetMode = m;
        }

        /// <summary>
        /// The DataFolder value ending with a separator, or def when it is not set.
        /// </summary>
        public static string ReadDataFolder(string approot, string def)
        {
            string f = Read(approot, "DataFolder");
            if (string.IsNullOrEmpty(f))
                return def;
            return f.EndsWith(Path.DirectorySeparatorChar.ToString()) ? f : f + Path.DirectorySeparatorChar;
        }

        public static string ReadCustomID(string approot)
        {
            return Read(approot, "CustomID");
        }

        static string Read(string approot, string key)
        {
            string p = Path.Combine(approot, FileName);
            if (!File.Exists(p))
                return null;
            foreach (string line in File.ReadAllLines(p))
            {
                int i = line.IndexOf('=');
                if (i > 0 && string.Equals(line.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(i + 1).Trim();
            }
            return null;
        }
    }
}
