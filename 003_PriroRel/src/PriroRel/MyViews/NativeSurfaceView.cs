/*
 * Transparent video surface view that stores surface settings and forwards surface commands to a
 * platform renderer through INativeSurfaceViewRenderer. Each forwarding method does nothing while
 * the Renderer property is null. OnAfterCreateSurface stores the surface API and then raises
 * AfterCreateSurface.
 */
using BaseEngine;
using BaseEngine.VideoSurface;
using PriroRel.FtvAppWindows;

using System;

using Xamarin.Forms;

namespace PriroRel.MyViews
{
    public class NativeSurfaceView : View, INativeSurfaceView
    {
        public bool bChaningParentMode;
        public GraphID _GraphID;
        public ICrossPlatformVideoSurface API;
        /// <summary>
        /// The forwarding methods use the Renderer property, not this field.
        /// </summary>
        public INativeSurfaceViewRenderer _Renderer;

        public INativeSurfaceViewRenderer Renderer
        {
            get;set;
        }

        public NativeSurfaceView()
        {
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public interface INativeSurfaceViewRenderer
        {
            void DestroyOldSurface(bool needDispose);
            void SoftRecreate();

            void UpdatePipState(bool fullscreen);
        }

        public EventHandler AfterCreateSurface;

        public AppWindowForms OwnerAppWindow;

        public void OnAfterCreateSurface(ICrossPlatformVideoSurface api)
        {
            // The API is stored before the handler runs, so the handler can read it through
            // GetAPI.
            API = api;

            if (AfterCreateSurface != null)
            {
                AfterCreateSurface(this, null);
            }
        }

        public void DestroyOldSurface(bool needDispose)
        {
            if (Renderer != null)
            {
                Renderer.DestroyOldSurface(needDispose);
            }
        }

        public void SoftRecreate()
        {
            if (Renderer != null)
            {
                Renderer.SoftRecreate();
            }
        }

        public void UpdatePipState(bool fullscreen)
        {
            if (Renderer != null)
            {
                Renderer.UpdatePipState(fullscreen);
            }
        }

        public VideoSurfaceWrapper ResendOfSurface()
        {
            // Null until OnAfterCreateSurface has supplied an API.
            if (API != null)
            {
                return API.ResendOfSurface();
            }
            return null;
        }

        public void SetGraphID(GraphID graphID)
        {
            _GraphID = graphID;            
        }

        public void SetAfterCreateSurface(EventHandler afterCreateSurface)
        {
            // Replaces any earlier handler rather than adding to it.
            AfterCreateSurface = afterCreateSurface;
        }

        public void SetAppWindowForms(AppWindowForms appWindowForms)
        {
            OwnerAppWindow = appWindowForms;
        }

        public void SetChangingParentMode(bool cpm)
        {
            bChaningParentMode = cpm;
        }

        public ICrossPlatformVideoSurface GetAPI()
        {
            return API;
        }
    }
}
