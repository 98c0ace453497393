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

        public delegate string GetDefaultRecordFolderHandler(string AppFolderName, out string rootPathIfNeed);
        public delegate PclFolder GetAppDataFolderHandler(string appName);

        /// <summary>
        /// The platform's default record folder for the application's folder name; rootPathIfNeed
        /// gets a root the folder must stay under, or "".
        /// </summary>
        public static event GetDefaultRecordFolderHandler uiGetDefaultRecordFolder;

        /// <summary>
        /// The platform's data folder for an application name.
        /// </summary>
        public static event GetAppDataFolderHandler uiGetAppDataFolder;
    }
}
