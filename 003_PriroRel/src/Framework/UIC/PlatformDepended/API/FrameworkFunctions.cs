namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The UI platform's functions; the host sets _m at start. Without a platform, tool tips are
    /// kept nowhere.
    /// </summary>
    public static class FrameworkFunctions
    {
        public static IFrameworkFunctions _m;

        class NoToolTipHelper : IFrameworkFunctions.ToolTipHelper
        {
            public override void SetText(object objView, string text) { }
        }

        public static IFrameworkFunctions.ToolTipHelper CreateToolTipHelper()
        {
            return _m != null ? _m.CreateToolTipHelper() : new NoToolTipHelper();
        }
    }

    /// <summary>
    /// Full screen on phones: the OS bars hidden, and the safe area kept clear when the OS asks
    /// for it. A desktop window is never in this mode.
    /// </summary>
    public static class MobileFullscreenMode
    {
        public static bool bFullscreen;
        public static bool bRequestSafeAreaPadding;

        public static bool IsFullscreen() { return bFullscreen; }
        public static bool IsRequestSafeAreaPadding() { return bRequestSafeAreaPadding; }
    }

    /// <summary>
    /// The OS's own picture-in-picture window, which desktop platforms don't have.
    /// </summary>
    public static class OsPictureInPicture
    {
        public static bool IsPossible() { return false; }
    }
}
