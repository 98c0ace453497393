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
        /// The equalizer preset chosen (BaseEngine.Equalizer.UserPresetID for the values set by
        /// hand).
        /// </summary>
        public static short EqualizerPreset;

        private static List<short> _UserPresetValues;

        /// <summary>
        /// The equalizer bands the user set by hand, low bands first; keeping them makes the user
        /// preset the one chosen.
        /// </summary>
        public static List<short> UserPresetValues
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
        /// Moving the focus right past the right side's last view goes round to the left side.
        /// </summary>
        public static bool bCyclicMoving;
    }
}
