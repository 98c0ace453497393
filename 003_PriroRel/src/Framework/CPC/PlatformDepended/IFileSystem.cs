using System.Collections.Generic;
using System.IO;
using NoPCL;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// Folders of the platform: data, records, screenshots, logs and channel logos.
    /// </summary>
    public abstract class IFileSystem
    {
        public enum EFolderType { Recrod, MusicType, VideoType, ImageType }

        public abstract List<string> GetRecordDirectories();
        public abstract PclFolder GetDefaultAppDataFolder();
        public abstract string[] GetRootFolders();
        public abstract string GetDefaultFolder(EFolderType eFolderType);
        public abstract string GetDefaultScreenshotFolder();
        public abstract string GetDefaultLogsFolder();
        public abstract PclFolder GetDefaultChannelLogoFolder();
        public abstract string TryFindMeldaTraFolder();

        /// <summary>
        /// The first record folder; with none set, the default record folder is created and used.
        /// </summary>
        public virtual string GetRecordDirectoryAndAsk()
        {
            List<string> dirs = GetRecordDirectories();
            if (dirs.Count > 0)
                return dirs[0];
            string def = GetDefaultFolder(EFolderType.Recrod);
            Directory.CreateDirectory(def);
            return def;
        }
    }
}
