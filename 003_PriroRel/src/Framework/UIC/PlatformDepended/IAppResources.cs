/*
 * Platforms must open shipped text resources as streams; the package name comes from the
 * customization's application folder name unless GetAppInfo is overridden.
 */
using System.IO;

namespace UIC.PlatformDepended
{
    /// <summary>
    /// Resources shipped with the application.
    /// </summary>
    public abstract class IAppResources
    {
        public abstract Stream CreateStreamFromTextResources(string name);

        public virtual AppInfo GetAppInfo()
        {
            return new AppInfo { PackageName = CPC.Customization.GlobalCPC.AppFolderName };
        }
    }
}
