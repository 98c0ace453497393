using BaseEngine.VideoSurface;

namespace BaseEngine
{
    /// <summary>
    /// The UI's video panel as a player sees it: the player tells it which kind of surface it
    /// draws into and the size of its picture.
    /// </summary>
    public interface IVideoWindowController
    {
        /// <summary>
        /// A player is ready to draw into a surface of the type; the panel shows one and hands it
        /// to engine, which receives the surface's events.
        /// </summary>
        void IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType type, IVideoSurfaceEvents engine);

        /// <summary>
        /// The player has gone; the panel lets its surface go.
        /// </summary>
        void IVideoWindowController_OnPlayerEngineDisconnect();

        /// <summary>
        /// The player needs its surface made anew.
        /// </summary>
        void IVideoWindowController_RequestRecreateOfSurface();

        /// <summary>
        /// The picture's size in pixels and its aspect ratio (width/height).
        /// </summary>
        void IVideoWindowController_SetVideoSize(int width, int height, float ratio);
    }
}
