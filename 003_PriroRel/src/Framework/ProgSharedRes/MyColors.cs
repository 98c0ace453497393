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

        public static Color Black = Color.Black;

        /// <summary>
        /// The page under all views; the skin sets it from its background.
        /// </summary>
        public static Color AppBackgroundColor = Color.FromRgb(0x10, 0x18, 0x28);

        /// <summary>
        /// The line between the picture and the menu under it.
        /// </summary>
        public static Color portret_epg_div_color = Color.FromRgba(0xFF, 0xFF, 0xFF, 0x40);

        /// <summary>
        /// Under the mouse pointer.
        /// </summary>
        public static Color MouseOverColor = Color.FromRgba(0xFF, 0xFF, 0xFF, 0x30);

        /// <summary>
        /// Light schemes write dark on light; e-ink writes black on white only, without grey or
        /// blue. A high-contrast focus is opaque.
        /// </summary>
        public static void OnColorScheme(bool light, bool hiContrastFocus, bool eink)
        {
            MainColor = light || eink ? Color.Black : Color.White;
            SecondColor = eink ? Color.Black : Color.FromRgb(0x3F, 0xA9, 0xF5);
            ThirdColor = eink ? Color.Black : Color.FromRgb(0x80, 0x80, 0x80);
            FocusedColor = hiContrastFocus || eink ? SecondColor : SecondColor.MultiplyAlpha(0.5);
            VolumeFrame = MainColor;
            VolumeFrameInMute = ThirdColor;
            VolumeValueBackground = SecondColor;
            OsdZoomFrameColor = MainColor;
            OsdZoomValueColor = SecondColor;
            TsCursorNormalColor = MainColor;
            TsCursorNormalFrame = SecondColor;
            TsCursorNormalDisabledColor = ThirdColor;
            TsCursorNormalDisabledFrame = ThirdColor;
            portret_epg_div_color = MainColor.MultiplyAlpha(0.25);
            MouseOverColor = MainColor.MultiplyAlpha(0.2);
        }
        public static Color DisabledMainColor = ThirdColor;
        public static Color PopupBorderColor2 = ThirdColor;
        /// <summary>
        /// The radio screen's top bar, and its bar behind the buttons.
        /// </summary>
        public static Color RadioTopPanel = Color.FromRgba(0x00, 0x00, 0x00, 0x60);
        public static Color RadioButtonsPanel = Color.FromRgba(0x00, 0x00, 0x00, 0xA0);
        /// <summary>
        /// The background that marks a layout's bounds while debugging the layout; transparent
        /// otherwise.
        /// </summary>
        public static Color DebugTransparent20 = Color.Transparent;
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
