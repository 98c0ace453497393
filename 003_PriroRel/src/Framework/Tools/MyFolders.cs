using NoPCL;
using NoPCLImp;

namespace Tools
{
    /// <summary>
    /// Folders of the application.
    /// </summary>
    public static class MyFolders
    {
        /// <summary>
        /// The folder the application was installed in: the one holding its assemblies.
        /// </summary>
        public static PclFolder GetApplicationPath()
        {
            return new PclFolderImp(System.IO.Path.GetDirectoryName(typeof(MyFolders).Assembly.Location));
        }
    }
}
