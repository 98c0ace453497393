// Stand-in for the TV engine (a host that can't be had here): the sound of the playback.
using System;

namespace CPC.Engines
{
    /// <summary>
    /// The sound of the playback.
    /// </summary>
    public class Audio
    {
        public static Audio _m = new Audio();

        /// <summary>
        /// Where the volume is set: the platform chooses at start.
        /// </summary>
        public enum EControlType { EngineAndSystem }

        /// <summary>
        /// Set while the sound is muted.
        /// </summary>
        public bool bMute;

        /// <summary>
        /// 0-100.
        /// </summary>
        public int Volume = 100;

        /// <summary>
        /// Raised after the volume or the mute changed.
        /// </summary>
        public event Action OnChanged;

        public void SetVolume(int volume)
        {
            Volume = Math.Max(0, Math.Min(100, volume));
            Settings.CpcEnginesOptions.Volume100 = Volume;
            OnChanged?.Invoke();
        }

        public void SetMute(bool mute)
        {
            bMute = mute;
            Settings.CpcEnginesOptions.Mute = mute;
            OnChanged?.Invoke();
        }

        /// <summary>
        /// The + and - keys' step.
        /// </summary>
        public int Step = 5;

        /// <summary>
        /// The sound starts with the saved volume (0-100), mute and step.
        /// </summary>
        public void OnStart(int volume100, bool mute, int step)
        {
            Volume = Math.Max(0, Math.Min(100, volume100));
            bMute = mute;
            Step = step;
            OnChanged?.Invoke();
        }
    }
}
