using BaseEngine.VideoSurface;

namespace CPC.Engines.SystemPlayers
{
    /// <summary>
    /// The engine that owns a UI player: the player reports its state and errors to it.
    /// </summary>
    public interface ISystemPlayerImpOwner
    {
        /// <summary>
        /// What receives the events of the surface the player draws into.
        /// </summary>
        IVideoSurfaceEvents ISystemPlayerImpOwner_GetVideoPanelOfPlayer();

        /// <summary>
        /// The playback's state; fromPlayer is true when the player itself reports it, percent
        /// is how full the cache is while Buffering.
        /// </summary>
        void ISystemPlayerImpOwner_SetState(bool fromPlayer, ENetworkConnectionStatus status, int percent = 0);

        void ISystemPlayerImpOwner_SetErrorFromProvider(TextErrorMsg error);
    }
}
