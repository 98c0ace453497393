namespace NoPCLImp
{
    /// <summary>
    /// Files of the local file system; text saves go through the platform's SaveTextProc.
    /// </summary>
    public class PclFileImp
    {
        public delegate void SaveTextHandler(string fname, string text, bool isAppnedOrNew);

        public static SaveTextHandler SaveTextProc;
    }
}
