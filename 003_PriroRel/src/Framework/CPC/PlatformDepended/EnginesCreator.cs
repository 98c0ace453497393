namespace CPC.PlatformDepended
{
    /// <summary>
    /// Creates the playback engines; knows whether the TV engine is loaded.
    /// </summary>
    public static class EnginesCreator
    {
        /// <summary>
        /// Set by the TV engine once it has loaded.
        /// </summary>
        public static bool bProgEngineLoaded;

        public static bool IsProgEngineLoaded()
        {
            return bProgEngineLoaded;
        }

        /// <summary>
        /// The platform's creator of playback engines; the host sets it at start.
        /// </summary>
        public static IPlaybackEnginesCreator _m;
    }
}
