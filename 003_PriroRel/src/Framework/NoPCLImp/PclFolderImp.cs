/*
 * Wraps a local path as a portable folder; subfolder and file lookups join it with a name made
 * local first.
 */
using System.IO;
using NoPCL;

namespace NoPCLImp
{
    /// <summary>
    /// A folder of the local file system. Names may use '/' or '\' between parts.
    /// </summary>
    public class PclFolderImp : PclFolder
    {
        readonly string _Path;

        public PclFolderImp(string path)
        {
            _Path = path;
        }

        public override string GetPath()
        {
            return _Path;
        }

        public override PclFolder OpenDirInfo(string name)
        {
            // Builds the path only; the folder need not exist.
            return new PclFolderImp(Path.Combine(_Path, LocalName(name)));
        }

        public override bool FileExists(string name)
        {
            return File.Exists(Path.Combine(_Path, LocalName(name)));
        }

        static string LocalName(string name)
        {
            // Both slashes become the platform's separator, so a/b and a\b name the same place.
            return name.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
