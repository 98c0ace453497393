namespace BaseEngine.VideoSurface
{
    /// <summary>
    /// An engine that draws into a video surface: the surface tells it when it is handed over.
    /// </summary>
    public interface IVideoSurfaceEvents
    {
        /// <summary>
        /// The surface (null: a Forms view that takes the player itself) now belongs to the
        /// engine; debugSource names the caller for the log.
        /// </summary>
        void ISourceEvents_Init(VideoSurfaceWrapper s, string debugSource);
    }
}
