namespace BaseEngine.VideoSurface
{
    /// <summary>
    /// A video surface as the playback panel drives it.
    /// </summary>
    public interface ICrossPlatformVideoSurface
    {
        /// <summary>
        /// The platform surface again, for an engine that lost it; null when the surface has
        /// none to give.
        /// </summary>
        VideoSurfaceWrapper ResendOfSurface();

        /// <summary>
        /// Places the picture in the surface.
        /// </summary>
        void MyLayout2(VideoSurfaceLayoutParams p);

        /// <summary>
        /// The engine that draws into the surface; null detaches it.
        /// </summary>
        void SetMySurfaceEventsReceiver(IVideoSurfaceEvents receiver);

        void BeforeDestroy();
    }
}
