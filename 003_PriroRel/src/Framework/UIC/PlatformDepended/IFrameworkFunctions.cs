namespace UIC.PlatformDepended
{
    /// <summary>
    /// Functions of the UI platform that the framework needs: native bitmaps and tooltips.
    /// </summary>
    public abstract class IFrameworkFunctions
    {
        /// <summary>
        /// Sets or, with empty text, removes the tooltip of a view.
        /// </summary>
        public abstract class ToolTipHelper
        {
            public abstract void SetText(object objView, string text);
        }

        /// <summary>
        /// The engine's bitmap of a subtitle as a bitmap the views can draw.
        /// </summary>
        public abstract object ConvertNativeBitmapToPlatform(BaseEngine.BitmapSubtitlesParams p);
        public abstract ToolTipHelper CreateToolTipHelper();
    }
}
