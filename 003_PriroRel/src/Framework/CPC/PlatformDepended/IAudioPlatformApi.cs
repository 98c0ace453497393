using static CPC.Engines.Audio;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// The sound part of the platform: at start it chooses where the volume is set.
    /// </summary>
    public abstract class IAudioPlatformApi
    {
        public abstract void OnStart(ref EControlType controlType);
    }
}
