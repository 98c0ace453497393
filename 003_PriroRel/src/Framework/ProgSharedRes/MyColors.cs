using Xamarin.Forms;

namespace ProgSharedRes
{
    /// <summary>
    /// The colours of the program's views: white text and frames, a blue accent and grey for
    /// what is off, on transparent or dark backgrounds.
    /// </summary>
    public static class MyColors
    {
        public static Color Transparent = Color.Transparent;
        public static Color MainColor = Color.FromRgb(0xFF, 0xFF, 0xFF);
        public static Color SecondColor = Color.FromRgb(0x3F, 0xA9, 0xF5);
        public static Color ThirdColor = Color.FromRgb(0x80, 0x80, 0x80);

        public static Color VolumeBackground = Color.FromRgba(0xFF, 0xFF, 0xFF, 0x40);
        public static Color VolumeBackgroundInMuteState = Color.FromRgba(0x80, 0x80, 0x80, 0x40);
        public static Color VolumeFrame = MainColor;
        public static Color VolumeFrameInMute = ThirdColor;
        public static Color VolumeValueBackground = SecondColor;

        public static Color OsdZoomBackgroundColor = Color.FromRgba(0x00, 0x00, 0x00, 0x80);
        public static Color OsdZoomFrameColor = MainColor;
        public static Color OsdZoomValueColor = SecondColor;

        public static Color TsScaleBufferFullness = Color.FromRgba(0x3F, 0xA9, 0xF5, 0x60);
        public static Color TsCursorNormalColor = MainColor;
        public static Color TsCursorNormalFrame = SecondColor;
        public static Color TsCursorNormalDisabledColor = ThirdColor;
        public static Color TsCursorNormalDisabledFrame = ThirdColor;

        public static Color FocusedColor = Color.FromRgba(0x3F, 0xA9, 0xF5, 0x80);
        public static Color ErrorColor = Color.FromRgb(0xFF, 0x50, 0x50);
        public static Color ButtonBackColor = Color.FromRgba(0x00, 0x00, 0x00, 0xA0);

        /// <summary>
        /// Background of a list's marked item: the channel playing, the programme on air.
        /// </summary>
        public static Color ListMarkedItemBackground = Color.FromRgba(0xFF, 0xFF, 0xFF, 0x20);

        /// <summary>
        /// The EPG list: the day headers, and the marks at the right of a programme that is to be
        /// recorded, has a reminder, or can be played from the archive.
        /// </summary>
        public static Color epg_day_header_back_color = Color.FromRgba(0x3F, 0xA9, 0xF5, 0x40);
        public static Color epg_list_record_mark_color = ErrorColor;
        public static Color epg_list_reminder_mark_color = Color.FromRgb(0xFF, 0xC0, 0x40);
        public static Color epg_archive_mark_color = ThirdColor;
        public static Color EpgPanelBackground = ButtonBackColor;

        public static Color ProgressBarBackground = Color.FromRgba(0xFF, 0xFF, 0xFF, 0x40);
        public static Color ProgressBarForeground = SecondColor;
    }
}
