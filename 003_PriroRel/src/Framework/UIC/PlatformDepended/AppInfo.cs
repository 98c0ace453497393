namespace UIC.PlatformDepended
{
    /// <summary>
    /// Identity of the installed application.
    /// </summary>
    public class AppInfo
    {
        public string PackageName;
    }
}
