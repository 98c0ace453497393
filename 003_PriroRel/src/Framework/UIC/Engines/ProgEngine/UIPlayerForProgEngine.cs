using BaseEngine;
using CPC.Engines;

namespace UIC.Engines.ProgEngine
{
    /// <summary>
    /// The ways the picture of the TV engine's graph is shown: by the engine itself, by a media
    /// player that plays what the engine receives, or by an external player.
    /// </summary>
    public static class UIPlayerForProgEngine
    {
        public enum EUIPlayerType { InEngine, MediaPlayerCommon, MediaPlayerAlternative, ExternalPlayer }

        /// <summary>
        /// One way of showing the engine's picture.
        /// </summary>
        public interface IEnginePlusImpBase
        {
        }

        /// <summary>
        /// The engine draws the picture itself.
        /// </summary>
        public class InEngine : IEnginePlusImpBase
        {
            public readonly Graph Engine;
            public readonly object EnginePlatformApi;

            public InEngine(Graph engine, object enginePlatformApi)
            {
                Engine = engine;
                EnginePlatformApi = enginePlatformApi;
            }
        }

        /// <summary>
        /// A media player plays what the engine receives.
        /// </summary>
        public class MediaPlayerPlus : IEnginePlusImpBase
        {
            public readonly UIPlayerForProgEngineManager Owner;
            public readonly Graph Engine;

            public MediaPlayerPlus(UIPlayerForProgEngineManager owner, Graph engine)
            {
                Owner = owner;
                Engine = engine;
            }
        }
    }
}
