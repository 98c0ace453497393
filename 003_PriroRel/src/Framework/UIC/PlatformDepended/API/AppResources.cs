namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The application's resources; the host sets _m at start.
    /// </summary>
    public static class AppResources
    {
        public static IAppResources _m;

        public static AppInfo GetAppInfo()
        {
            return _m.GetAppInfo();
        }
    }
}
