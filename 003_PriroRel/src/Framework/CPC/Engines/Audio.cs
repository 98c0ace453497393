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
    }
}
