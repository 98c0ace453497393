using System.IO;

namespace Tools
{
    public static class MyFileFunctions
    {
        /// <summary>
        /// fileName when no file or folder has that name; otherwise the first free one of
        /// "name (1).ext", "name (2).ext", … in the same folder.
        /// </summary>
        public static string GenUniqFileName(string fileName)
        {
            string dir = Path.GetDirectoryName(fileName) ?? "";
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            string res = fileName;
            for (int i = 1; File.Exists(res) || Directory.Exists(res); i++)
                res = Path.Combine(dir, name + " (" + i + ")" + ext);
            return res;
        }
    }
}
