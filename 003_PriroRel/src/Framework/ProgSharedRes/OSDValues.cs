namespace ProgSharedRes
{
    /// <summary>
    /// Spacing of the OSD panels, in dip.
    /// </summary>
    public static class OSDValues
    {
        public static class ChInfo
        {
            public static double LogoMarginLeft = 0;
            public static double LogoMarginTop = 0;
            public static double LogoMarginRight = 8;
            public static double LogoMarginBottom = 0;
        }

        public static class Subtitles
        {
            /// <summary>
            /// The largest font of text subtitles, however wide the picture.
            /// </summary>
            public static double MaxSubtitlesSize = 36;
        }
    }
}
