using System.Collections.Generic;

namespace UIC
{
    /// <summary>
    /// The user's settings.
    /// </summary>
    public static class Options
    {
        /// <summary>
        /// The menu stands at the right of the window instead of the left.
        /// </summary>
        public static bool RightMenuMode;

        /// <summary>
        /// A recording shows its size in bytes instead of its duration.
        /// </summary>
        public static bool bRecordSizeinBytes;

        /// <summary>
        /// Set when the user asked on the splash to register: the application asks for the
        /// registration once it has started. Not a saved setting.
        /// </summary>
        [System.NonSerialized]
        public static bool g_NeedRegistrationAfterStart;

        public enum EProVersionRegistredState { None, LicenseForUpdateFromMK }

        /// <summary>
        /// A licence that entitles to updates only, activated on this computer. Not a saved setting.
        /// </summary>
        [System.NonSerialized]
        public static EProVersionRegistredState ProVersionRegistred;

        /// <summary>
        /// Texts and the other elements, in percent of the platform's own size.
        /// </summary>
        public static int FontSize = 100;
        public static int FontSize2 = 100;

        public enum EColorScheme { Dark, LightRed, LightGreen, EinkMode }
        public static EColorScheme ColorScheme = EColorScheme.Dark;

        /// <summary>
        /// The focused view is marked in an opaque colour.
        /// </summary>
        public static bool bHiContrastFocus;

        /// <summary>
        /// Moving the focus past the last element goes on at the first one.
        /// </summary>
        public static bool bCyclicMoving;

        /// <summary>
        /// The equalizer preset chosen (BaseEngine.Equalizer.UserPresetID, the default, for the
        /// values set by hand; with none kept the bands stay as the engine has them).
        /// </summary>
        public static short EqualizerPreset = BaseEngine.Equalizer.UserPresetID;

        private static System.Collections.Generic.List<short> _UserPresetValues;

        /// <summary>
        /// The equalizer bands the user set by hand, low bands first; keeping them makes the user
        /// preset the one chosen.
        /// </summary>
        public static System.Collections.Generic.List<short> UserPresetValues
        {
            get { return _UserPresetValues; }
            set
            {
                _UserPresetValues = value;
                EqualizerPreset = BaseEngine.Equalizer.UserPresetID;
            }
        }

        /// <summary>
        /// The radio screen shows the equalizer's bands.
        /// </summary>
        public static bool bShowRadioEqualizer = true;

        /// <summary>
        /// How much one press of a volume key changes the volume (0-100 scale).
        /// </summary>
        public static int VolumeStep = 5;

        /// <summary>
        /// A window shows its header with the main menu, where the OS gives windows one.
        /// </summary>
        public static bool bShowAppMenuHeader
        {
            get { return _bShowAppMenuHeader; }
            set
            {
                if (value == _bShowAppMenuHeader)
                    return;
                _bShowAppMenuHeader = value;
                OnShowAppMenuHeaderChanged?.Invoke();
            }
        }
        static bool _bShowAppMenuHeader = true;
        public static event NoPCL.SimpleEventHandler OnShowAppMenuHeaderChanged;
    }
}
