using UIC;
using Xamarin.Forms;

namespace ProgSharedRes
{
    /// <summary>
    /// The background of the program's panels: a gradient from top to bottom, dark blue in the
    /// dark colour scheme and light grey in the light ones, which the OSD's bars and the menu
    /// show through partly.
    /// </summary>
    public static class WFBackgroudManager
    {
        /// <summary>
        /// Alpha (0-255) of the OSD's bars and of the menu's panel over the picture.
        /// </summary>
        public static int OsdTransparency = 0xC0;
        public static int LeftPanelTransparency = 0xE0;

        /// <summary>
        /// The gradient's top, middle and bottom colours with the alpha.
        /// </summary>
        public static Color[] CreateGradientBackgroundColor(int alpha)
        {
            bool light = Options.ColorScheme != Options.EColorScheme.Dark;
            Color[] c = light
                ? new[] { Color.FromRgb(0xF4, 0xF6, 0xF8), Color.FromRgb(0xE6, 0xEA, 0xEE), Color.FromRgb(0xD4, 0xDA, 0xE0) }
                : new[] { Color.FromRgb(0x20, 0x30, 0x48), Color.FromRgb(0x10, 0x18, 0x28), Color.FromRgb(0x08, 0x0C, 0x14) };
            for (int i = 0; i < c.Length; i++)
                c[i] = Color.FromRgba(c[i].R, c[i].G, c[i].B, alpha / 255.0);
            return c;
        }

        public static int GetOsdTransparency()
        {
            return OsdTransparency;
        }

        public static int GetLeftPanelTransparency()
        {
            return LeftPanelTransparency;
        }
    }
}
