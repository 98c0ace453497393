namespace CPC.PlatformDepended
{
    /// <summary>
    /// The sound part of the platform; the host sets _m at start.
    /// </summary>
    public static class AudioPlatformApi
    {
        public static IAudioPlatformApi _m;
    }
}
