using UIC.AppWindows;
using UIC.RightSide;

namespace UIC.OptionsElements
{
    /// <summary>
    /// Whether the sound's visualization shows beside the equalizer, kept apart for the TV
    /// screen (off until turned on) and the radio screen (on until turned off), and which
    /// visualization it is.
    /// </summary>
    public static class AudioVisualizationOptions
    {
        /// <summary>
        /// The visualization shown: the engine's spectrum.
        /// </summary>
        public static string CurrentName = "Spectrum";

        public static bool bTvVisible;
        public static bool bRadioVisible = true;

        public static bool GetCurrentVisible(AppWindow w)
        {
            return IsTv(w) ? bTvVisible : bRadioVisible;
        }

        public static void SetCurrentMode(AppWindow w, bool visible, string name)
        {
            if (IsTv(w))
                bTvVisible = visible;
            else
                bRadioVisible = visible;
            CurrentName = name;
        }

        static bool IsTv(AppWindow w)
        {
            return w.RightSideManager.RightSideMode == ERightSideMode.TvPanel;
        }
    }
}
