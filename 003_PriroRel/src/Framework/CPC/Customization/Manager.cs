namespace CPC.Customization
{
    /// <summary>
    /// What a customized build of the program hides or changes; the plain build hides nothing.
    /// </summary>
    public class BaseCustom
    {
        /// <summary>
        /// Flags that may be combined; IsHide of a combination is true when the build hides any
        /// of them.
        /// </summary>
        [System.Flags]
        public enum EHideFlags
        {
            TrafficChart = 1,
            RightArrowOsdChannelButtons = 2,
            eTV_MiddleContextMenu = 4,
            TVGuide = 8,
            Registrations = 16,
            Splash_Delay = 32,
            IsFreemium = 64,
            FreemiumAds = 128,
            Space = 256,
        }

        public enum EBool { Volume100In25MaximumMode }

        public virtual bool IsHide(EHideFlags flag)
        {
            return false;
        }

        public virtual bool GetDefault_BoolValue(EBool value)
        {
            return false;
        }

        /// <summary>
        /// Where the pro version is sold.
        /// </summary>
        public virtual string ProVersionUrl { get { return "https://www.tvvendor.example/pro"; } }
    }

    public static class Manager
    {
        public static BaseCustom Current = new BaseCustom();

        /// <summary>
        /// The name the application was built under; a branded build has its own.
        /// </summary>
        public static string OrigenalAppName = "ProgTV";
    }

    /// <summary>
    /// How the program's own user interface is laid out.
    /// </summary>
    public static class GlobalUI
    {
        /// <summary>
        /// The OSD buttons stand in a bottom row instead of beside the channel info.
        /// </summary>
        public static bool bOsdButtonsInBottom;

        /// <summary>
        /// The device cannot turn its screen, so a window's new shape never counts as a rotation.
        /// </summary>
        public static bool bImpossibleChangeOrientation;

        /// <summary>
        /// The user interface has no background of its own: the picture shows through it, from a
        /// TV window behind the main window.
        /// </summary>
        public static bool bTransparentUiBackground;

        /// <summary>
        /// The page shows the window's minimize, full-screen and close buttons, as a desktop
        /// program does.
        /// </summary>
        public static bool bNeedMinFullscreenAndCloseButtons = true;

        /// <summary>
        /// The radio's panel has an equalizer.
        /// </summary>
        public static bool bPossibleEqualizer = true;

        /// <summary>
        /// The program runs without its own TV user interface (another program shows the TV).
        /// </summary>
        public static bool bNoProgTVUI;
    }
}
