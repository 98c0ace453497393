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

        /// <summary>
        /// Raised after each new screen size.
        /// </summary>
        public event EventHandler OnScreenSizeChanged;

        /// <summary>
        /// The density of the screen the process started on, before a change of scale.
        /// </summary>
        public static double OrigenalScaledDensity = 1.0;

        public double ScreenWidthPixels { get { return ScreenWidthDip * Density; } }
        public double ScreenHeightPixels { get { return ScreenHeightDip * Density; } }

        public void UpdateScreenSize(double width, double height)
        {
            bool wasPortrait = IsPortrait;
            bool first = ScreenWidthDip < 1;
            ScreenWidthDip = width;
            ScreenHeightDip = height;
            OnScreenSizeChanged?.Invoke(this, EventArgs.Empty);
            if (!first && wasPortrait != IsPortrait)
                OnChangeOrientation?.Invoke();
        }

        /// <summary>
        /// Takes the size of the application's page once it is laid out; before that the size
        /// stays as it was.
        /// </summary>
        public void UpdateScreenSize()
        {
            Xamarin.Forms.Page page = Xamarin.Forms.Application.Current == null ? null : Xamarin.Forms.Application.Current.MainPage;
            if (page != null && page.Width > 0 && page.Height > 0)
                UpdateScreenSize(page.Width, page.Height);
        }

        /// <summary>
        /// Reads the screen again, as when the window was made (after a rotation).
        /// </summary>
        public void OnCreate()
        {
            UpdateScreenSize();
        }

        /// <summary>
        /// The menu's share of the window's width beside the OSD, and of its height under it:
        /// 30% and 40% until the user drags its edge.
        /// </summary>
        readonly float[] _MenuWidth = { 0.3f, 0.4f };

        public static float GetMenuWidth(AppWindows.AppWindow wnd, AppWindows.PanelsLayoutManager.EMenuWidthMode mode)
        {
            return wnd.DisplayState._MenuWidth[(int)mode];
        }

        /// <summary>
        /// The menu and the picture each keep at least a tenth of the window.
        /// </summary>
        public static void SetMenuWidth(AppWindows.AppWindow wnd, AppWindows.PanelsLayoutManager.EMenuWidthMode mode, float share)
        {
            wnd.DisplayState._MenuWidth[(int)mode] = Math.Max(0.1f, Math.Min(0.9f, share));
        }

        static readonly System.Collections.Generic.HashSet<object> _KeepScreenOnOwners = new System.Collections.Generic.HashSet<object>();

        /// <summary>
        /// Raised when the screen is to be kept on (true) or may go off again; the platform
        /// keeps it on.
        /// </summary>
        public static event Action<bool> OnKeepScreenOnChanged;

        public static bool IsKeepScreenOn
        {
            get { lock (_KeepScreenOnOwners) return _KeepScreenOnOwners.Count > 0; }
        }

        /// <summary>
        /// A panel that plays asks to keep the screen on, or no longer; the screen stays on while
        /// any panel asks.
        /// </summary>
        public static void SetKeepScreenOn(object owner, bool keep)
        {
            bool was, now;
            lock (_KeepScreenOnOwners)
            {
                was = _KeepScreenOnOwners.Count > 0;
                if (keep)
                    _KeepScreenOnOwners.Add(owner);
                else
                    _KeepScreenOnOwners.Remove(owner);
                now = _KeepScreenOnOwners.Count > 0;
            }
            if (was != now)
                OnKeepScreenOnChanged?.Invoke(now);
        }

        /// <summary>
        /// Narrowest screen, in dip, that has room for the extended-width panel beside the rest.
        /// </summary>
        public const double ExtWidthPanelMinScreenWidth = 1200;

        public bool bIsPossibleForExtWidthPanel { get { return ScreenWidthDip >= ExtWidthPanelMinScreenWidth; } }
    }
}
