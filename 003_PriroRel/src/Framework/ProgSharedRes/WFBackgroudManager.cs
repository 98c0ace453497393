using UIC;
using Xamarin.Forms;

namespace ProgSharedRes
{
    /// <summary>
    /// The application's background: a vertical gradient in the colours of the colour scheme,
    /// and the opacity of the panels laid over the picture.
    /// </summary>
    public static class WFBackgroudManager
    {
        /// <summary>
        /// Top, middle and bottom colour with the given alpha (0-255): dark greys for the dark
        /// scheme, light greys for the light and e-ink schemes.
        /// </summary>
        public static Color[] CreateGradientBackgroundColor(int alpha)
        {
            bool light = Options.ColorScheme != Options.EColorScheme.Dark;
            int[] grey = light ? new[] { 0xF4, 0xEC, 0xE0 } : new[] { 0x30, 0x20, 0x10 };
            var res = new Color[grey.Length];
            for (int i = 0; i < grey.Length; i++)
                res[i] = Color.FromRgba(grey[i], grey[i], grey[i], alpha);
            return res;
        }

        /// <summary>
        /// The OSD over the picture is mostly opaque, so the picture stays visible behind it.
        /// </summary>
        public static int GetOsdTransparency()
        {
            return 0xC0;
        }

        public static int GetLeftPanelTransparency()
        {
            return 0xE0;
        }
    }
}
