namespace CPC.Engines.Settings
{
    /// <summary>
    /// Settings of the playback engines.
    /// </summary>
    public static class EnginesSettings
    {
        public static bool bEnableSubtitles = true;
    }
}
