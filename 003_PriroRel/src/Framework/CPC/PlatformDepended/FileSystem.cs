using NoPCL;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// The file system of the platform; the host sets _m at start.
    /// </summary>
    public static class FileSystem
    {
        public static IFileSystem _m;

        public static PclFolder GetDefaultAppDataFolder()
        {
            return _m.GetDefaultAppDataFolder();
        }

        /// <summary>
        /// Content files ("content://...") come from another app's content provider; this
        /// platform has none, so there is nothing to open.
        /// </summary>
        public static System.IO.Stream OpenStreamForReadFromContentFile(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Asks the user for access to shared storage where the OS wants that (Android); a
        /// desktop's file system needs no asking.
        /// </summary>
        public static void RequestExternalStoragePermissionsIfNeed()
        {
        }
    }
}
