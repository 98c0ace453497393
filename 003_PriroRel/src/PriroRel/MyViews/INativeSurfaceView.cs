using System;
using BaseEngine;
using BaseEngine.VideoSurface;
using PriroRel.FtvAppWindows;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A Forms view that a player's picture shows in, as the playback panel drives it.
    /// </summary>
    public interface INativeSurfaceView
    {
        void SetAppWindowForms(AppWindowForms appWindowForms);

        void SetGraphID(GraphID graphID);

        /// <summary>
        /// Called once the surface exists; GetAPI then gives it.
        /// </summary>
        void SetAfterCreateSurface(EventHandler afterCreateSurface);

        /// <summary>
        /// The surface the picture is drawn into; null until it exists.
        /// </summary>
        ICrossPlatformVideoSurface GetAPI();

        void DestroyOldSurface(bool needDispose);
    }
}
