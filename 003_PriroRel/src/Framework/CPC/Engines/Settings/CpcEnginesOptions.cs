namespace CPC.Engines.Settings
{
    /// <summary>
    /// The picture's colour settings of the engines, 0..100 with 50 as the picture's own.
    /// </summary>
    public static class CpcEnginesOptions
    {
        public static int Brightness = 50;
        public static int Contrast = 50;
        public static int Saturation = 50;
        public static int Hue = 50;

        /// <summary>
        /// The engine stops when the application goes to the background (phones); a desktop
        /// program plays on.
        /// </summary>
        public static bool bStopEngineInBackground;
        public static bool IsPlaybackInBackGroundIsPossible = true;
        /// <summary>
        /// The saved volume, 0..100, and mute.
        /// </summary>
        public static int Volume100 = 100;
        public static bool Mute;
    }
}
