using System;

namespace UIC
{
    /// <summary>
    /// The screen the program shows on: its format and the scale between device independent
    /// units (dip) and pixels (shared by the whole process), and the size and orientation of a
    /// window's screen (one instance per window).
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

        /// <summary>
        /// Set when the platform lets the user drag a window by its content.
        /// </summary>
        public static bool IsOsSupportedDragAndDropWnd;

        public static int DipToPixels(double dip)
        {
            return (int)Math.Round(dip * Density);
        }

        public static float PixelsToDip(double pixels)
        {
            return (float)(pixels / Density);
        }

        /// <summary>
        /// Screen sizes from phone to desktop: below 480 dip wide is Compact, from 1000 LARGE.
        /// </summary>
        public enum ESizeMode { Compact, Default, LARGE }

        public double ScreenWidthDip;
        public double ScreenHeightDip;
        public bool IsPortrait { get { return ScreenHeightDip > ScreenWidthDip; } }
        public ESizeMode SizeMode { get { return ScreenWidthDip < 480 ? ESizeMode.Compact : ScreenWidthDip < 1000 ? ESizeMode.Default : ESizeMode.LARGE; } }
        public bool IsMobilePortraitMode { get { return IsPortrait && DisplayFormat2 == EDisplayFormat.Handphone; } }

        /// <summary>
        /// On a phone's small screen the picture takes the whole screen, so texts over it are kept
        /// short.
        /// </summary>
        public bool bForceAllScreenOnSmallScreen { get { return DisplayFormat2 == EDisplayFormat.Handphone && SizeMode == ESizeMode.Compact; } }

        /// <summary>
        /// Raised when a new size turns the screen between portrait and landscape.
        /// </summary>
        public event Action OnChangeOrientation;

        public void UpdateScreenSize(double width, double height)
        {
            bool wasPortrait = IsPortrait;
            bool first = ScreenWidthDip < 1;
            ScreenWidthDip = width;
            ScreenHeightDip = height;
            if (!first && wasPortrait != IsPortrait)
                OnChangeOrientation?.Invoke();
        }

        public double ScreenWidthPixels { get { return DipToPixels(ScreenWidthDip); } }
        public double ScreenHeightPixels { get { return DipToPixels(ScreenHeightDip); } }
    }
}
