namespace UIC
{
    /// <summary>
    /// Sizes of the program's views, in dip.
    /// </summary>
    public static class Dimentions
    {
        /// <summary>
        /// Height of the line that shows how far a programme has run.
        /// </summary>
        public static double EpgDurationLineHeight = 4;

        /// <summary>
        /// Heights of the time-shift cursor, at rest and while it is dragged.
        /// </summary>
        public static double TsCursorNormalHeight = 12;
        public static double TsCursorTouchedHeight = 16;

        public static double LeftRightBorder = 8;
        public static double LabelLeft = 8;
        public static double ButtonsDiv = 8;
        public static double VerticalDivForElements = 4;
        public static double VerticalGroupsDiv = 16;
        public static double CaptionAndDescriptionMinusDiv = 2;
        public static double SmallLogoAndCaptionDivSpace = 8;

        public static double Font_Small = 12;
        public static double Font_Medium = 15;
        public static double Font_Large = 19;

        public static double ToolBarButtonSize = 40;
        public static double ToolBarButtonDiv = 4;
        public static double OsdIndicatorButtonSize = 32;
        public static double ToolBarVolumeMaxWidth = 300;
        public static double ToolBarVolumeHeight = 24;
        public static double TrafficChartWidth = 60;
        public static double TextBoxShortWidth = 48;
        public static double TextBox2NumberWidth = 32;
        public static double ChannelInfoLogoWidth = 80;
        public static double ChannelInfoLogoHeight = 48;

        public static double ButtonLRPadding = 8;
        public static double ToolBarButtonDiv_Small = 2;

        /// <summary>
        /// Raised after the sizes were set again for a new font size.
        /// </summary>
        public static event NoPCL.SimpleEventHandler OnUpdateFontSize;

        /// <summary>
        /// Whether sizes follow a high-resolution screen's density (On) or the platform decides
        /// (Auto).
        /// </summary>
        public enum EHighResMode { Auto, On }

        /// <summary>
        /// Sets the font sizes from the platform's base font, scaled by fontScale (1.0 for 100 %):
        /// Medium is the base font, Small 0.8 and Large 1.25 of it. The toolbar and indicator
        /// buttons are scaled by elementsScale from their first sizes. The other values tell about
        /// the screen and do not change the sizes here.
        /// </summary>
        public static void Init(double fontScale, double elementsScale, double dipSize, double scaledDensity, bool bLargeScreen,
            double baseFont, int screenWidthPixels, int screenHeightPixels, EHighResMode highResMode, bool bTouch)
        {
            Font_Medium = baseFont * fontScale;
            Font_Small = Font_Medium * 0.8;
            Font_Large = Font_Medium * 1.25;
            ToolBarButtonSize = ToolBarButtonSize0 * elementsScale;
            OsdIndicatorButtonSize = OsdIndicatorButtonSize0 * elementsScale;
        }

        static readonly double ToolBarButtonSize0 = ToolBarButtonSize;
        static readonly double OsdIndicatorButtonSize0 = OsdIndicatorButtonSize;

        public static void RaiseUpdateFontSize()
        {
            OnUpdateFontSize?.Invoke();
        }
        public static double Font_ExtraLarge = 24;

        /// <summary>
        /// Space between a page and the row of buttons under it.
        /// </summary>
        public static double VerticalDivForButtons = 12;
        /// <summary>
        /// The channel list's rows: logo sizes (the large ones in the menu's list), caption and
        /// description fonts and line limits, the now-programme's progress line and the gap
        /// between rows.
        /// </summary>
        public static double ChList_LogoWidthDip = 64;
        public static double ChList_LogoHeightDip = 40;
        public static double ChList_LargeLogoWidthDip = 96;
        public static double ChList_LargeLogoHeightDip = 60;
        public static double ChList_CaptionFont = Font_Large;
        public static double ChList_DescriptionFont = Font_Medium;
        public static int ChList_MaxCaptionLines = 2;
        public static int ChList_LargeMaxCaptionLines = 3;
        public static int ChList_MaxDescriptionLines = 2;
        public static int ChList_LargeMaxDescriptionLines = 3;
        public static double GuideProgressHeightDip = EpgDurationLineHeight;
        public static double ChannelsItemsBorderDip = 4;
        /// <summary>
        /// Icons of a channel's attributes, such as its recording.
        /// </summary>
        public static double ChannelAttrLogoSizeDip = 16;
        /// <summary>
        /// The logo of a channel shown as a tile.
        /// </summary>
        public static double GridLogoWidth = 96;
        public static double GridLogoHeight = 64;
    }
}
