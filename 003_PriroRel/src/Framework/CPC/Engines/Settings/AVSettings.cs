namespace CPC.Engines.Settings
{
    /// <summary>
    /// Audio and video settings; colours are ARGB.
    /// </summary>
    public static class AVSettings
    {
        public static uint SubtitlesColor = 0xFFFFFFFF;
        public static uint SubtitlesBackRectColorARGB = 0x80000000;
        public static bool bSubtititlesBackRect = false;
        public static float SubtitlesScale = 1.0f;
        public static string SubtitlesFont = "Arial";

        /// <summary>
        /// Raised after the colours of the subtitles changed.
        /// </summary>
        public static event System.Action OnSubtitlesColorChanged;
    }
}
