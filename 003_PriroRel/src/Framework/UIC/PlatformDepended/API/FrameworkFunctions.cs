namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// Functions of the UI platform; the host sets _m at start.
    /// </summary>
    public static class FrameworkFunctions
    {
        public static IFrameworkFunctions _m;

        public static IFrameworkFunctions.ToolTipHelper CreateToolTipHelper()
        {
            return _m.CreateToolTipHelper();
        }
    }
}
