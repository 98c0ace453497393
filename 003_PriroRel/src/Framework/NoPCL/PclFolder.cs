namespace NoPCL
{
    /// <summary>
    /// A folder of the portable file layer.
    /// </summary>
    public abstract class PclFolder
    {
        public abstract string GetPath();
        public abstract PclFolder OpenDirInfo(string name);
        public abstract bool FileExists(string name);
    }
}
