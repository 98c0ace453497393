using static CPC.Engines.Audio;
using CPC.PlatformDepended;

namespace AlneTia
{
    class Win32AudioPlatformApi : IAudioPlatformApi
    {
        #region IAudioPlatformApi
        /// <summary>
        /// Volume is always handled by both the engine and the system mixer on this platform.
        /// </summary>
        public override void OnStart(ref EControlType controlType)
        {
            controlType = EControlType.EngineAndSystem;
        }
        #endregion
    }
}
