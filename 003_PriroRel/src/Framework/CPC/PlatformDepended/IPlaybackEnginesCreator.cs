using BaseEngine;
using CPC.Engines;
using CPC.Engines.ProgEngine;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// Makes the playback engines the platform has; the host sets EnginesCreator._m at start.
    /// </summary>
    public abstract class IPlaybackEnginesCreator
    {
        /// <summary>
        /// The engine that plays the way; null when the platform has none for it (error is left
        /// for the platform to set). The framework itself makes none.
        /// </summary>
        public virtual IBaseEngine Engines_CreatePlaybackEngine(GraphID graphID, EPlaybackEngineType way, ref string error)
        {
            return null;
        }

        /// <summary>
        /// The platform's player for a TV engine graph that plays through the system's player.
        /// </summary>
        public abstract BaseUIPlayerImplementation IMediaPlayerPlusOwner_CreatePlayerImplementation(MediaPlayerOwnerForEngine owner);

        /// <summary>
        /// The UI player for the TV engine's own graph; null: the graph plays without one.
        /// </summary>
        public virtual IUIPlayerForProgEngineManager CreatePlayerForProgEngineManager(MeldaTraGraph en, IEnginePlatformApi api)
        {
            return null;
        }
    }
}
