/*
 * Maps resource names onto files under the application folder and opens them for reading. The app
 * package name is replaced by a custom ID from the installation settings when one is set.
 */
using System.IO;
using UIC.PlatformDepended;

namespace AlneTia
{
    class Win32AppResources : IAppResources
    {
        #region IAppResources
        public override Stream CreateStreamFromTextResources(string name)
        {
            Stream ret = null;
            try
            {
                // Names use '/' as separator, so "a/b.txt" resolves under the application folder.
                // The caller owns and must dispose the returned stream. Null means the file is
                // missing or an exception occurred, and both cases are logged.
                name = name.Replace('/', Path.DirectorySeparatorChar);
                string s = Path.Combine(Tools.MyFolders.GetApplicationPath().GetPath(), name);
                if (File.Exists(s))
                {
                    ret = new FileStream(s, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    CPC.UILog.Log("CreateStreamFromTextResources Error no file" + s);
                }
            }
            catch (System.Exception ex)
            {
                CPC.UILog.Log("CreateStreamFromTextResources Error " + ex.ToString());
            }
            return ret;
        }

        public override AppInfo GetAppInfo()
        {
            var app = base.GetAppInfo();
            try
            {
                // Any exception, or an empty custom ID, leaves the base package name unchanged.
                var cid = CommonWin32.InstallationIni.ReadCustomID(CommonWin32.CommonFunctions.GetMyRootPath());
                app.PackageName = string.IsNullOrEmpty(cid) ? app.PackageName : cid;
            }
            catch
            {

            }
            return app;
        }

        #endregion
    }
}
