namespace UIC.PlatformDepended
{
    /// <summary>
    /// What the framework needs from the UI platform; the host registers it in
    /// API.FrameworkFunctions._m.
    /// </summary>
    public abstract class IFrameworkFunctions
    {
        public static bool bIsDEBUGVersion;

        /// <summary>
        /// Sets the tool tip of a platform view.
        /// </summary>
        public abstract class ToolTipHelper
        {
            public abstract void SetText(object objView, string text);
        }

        public abstract ToolTipHelper CreateToolTipHelper();

        /// <summary>
        /// The platform's picture of a subtitle bitmap that the engine gives as a native bitmap.
        /// </summary>
        public abstract object ConvertNativeBitmapToPlatform(BaseEngine.BitmapSubtitlesParams p);
    }
}
