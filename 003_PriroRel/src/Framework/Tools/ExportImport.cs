using System.IO;
using NoPCL;

namespace Tools
{
    /// <summary>
    /// Moving the application's data between folders.
    /// </summary>
    public static class ExportImport
    {
        /// <summary>
        /// Moves the data folders (Record, ts, Channels) into the new data folder; folders that
        /// already exist there are left as they are.
        /// </summary>
        public static void MoveDataFiles(PclFolder from, PclFolder to)
        {
            foreach (string name in new[] { "Record", "ts", "Channels" })
            {
                string src = Path.Combine(from.GetPath(), name);
                string dst = Path.Combine(to.GetPath(), name);
                if (Directory.Exists(src) && !Directory.Exists(dst))
                    Directory.Move(src, dst);
            }
        }
    }
}
