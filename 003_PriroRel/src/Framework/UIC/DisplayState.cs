using System;

namespace UIC
{
    /// <summary>
    /// The screen the program shows on: its format and the scale between device independent
    /// units (dip) and pixels.
    /// </summary>
    public class DisplayState
    {
        /// <summary>
        /// Pixels per dip: 1 at 96 dpi, 1.5 at 144 dpi.
        /// </summary>
        public static double Density = 1.0;

        public static EDisplayFormat DisplayFormat2 = EDisplayFormat.Handphone;

        /// <summary>
        /// Set when the device itself is a desktop, whatever format the platform chose.
        /// </summary>
        public static bool ForceIsDesktop;

        public static int DipToPixels(double dip)
        {
            return (int)Math.Round(dip * Density);
        }

        public static float PixelsToDip(double pixels)
        {
            return (float)(pixels / Density);
        }
    }
}
