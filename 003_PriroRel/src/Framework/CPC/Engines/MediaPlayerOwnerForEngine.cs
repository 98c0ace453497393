using BaseEngine;
using BaseEngine.VideoSurface;
using CPC.Engines.SystemPlayers;
using CPC.PlatformDepended;

namespace CPC.Engines
{
    /// <summary>
    /// Owns a platform player for the engine: what the player reports becomes the graph status
    /// (on the UI thread once the host runs one), and the video surface it is shown in goes to
    /// the player.
    /// </summary>
    public class MediaPlayerOwnerForEngine : ISystemPlayerImpOwner, IVideoSurfaceEvents
    {
        public readonly GraphID GraphID;
        protected BaseUIPlayerImplementation _Player;

        public MediaPlayerOwnerForEngine(GraphID graphID)
        {
            GraphID = graphID;
        }

        public BaseUIPlayerImplementation GetPlayer()
        {
            return _Player;
        }

        /// <summary>
        /// The player's equalizer, when it has one; no player reports a spectrum.
        /// </summary>
        public bool Engine_IsEqualizerPossible(out bool spectrumPossible)
        {
            spectrumPossible = false;
            bool possibleNow;
            return _Player.GetOrCreateEqualizer(false, out possibleNow) != null || possibleNow;
        }

        public IVideoSurfaceEvents ISystemPlayerImpOwner_GetVideoPanelOfPlayer()
        {
            return this;
        }

        /// <summary>
        /// BadURL and Crash are errors with their text; the other states are not.
        /// </summary>
        public void ISystemPlayerImpOwner_SetState(bool fromPlayer, ENetworkConnectionStatus status, int percent = 0)
        {
            string error = status == ENetworkConnectionStatus.BadURL ? Loc.g.GetString("Error_The source cannot be opened")
                : status == ENetworkConnectionStatus.Crash ? Loc.g.GetString("Error_Playback failed") : null;
            SetStatus(new GraphStatus(status, error));
        }

        public void ISystemPlayerImpOwner_SetErrorFromProvider(TextErrorMsg error)
        {
            SetStatus(new GraphStatus(ENetworkConnectionStatus.Crash, error.Text));
        }

        public void ISourceEvents_Init(VideoSurfaceWrapper s, string debugSource)
        {
            _Player.SetSurface(s, true, debugSource);
        }

        private static void SetStatus(GraphStatus status)
        {
            if (Sync._m != null)
                Sync.UIRunAsync(() => GraphStatus.Set(status));
            else
                GraphStatus.Set(status);
        }
    }
}
