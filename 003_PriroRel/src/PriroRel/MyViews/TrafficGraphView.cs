/*
 * Transparent traffic graph view. A touch shows or clears a traffic value in the current window's
 * clock view, and timer ticks are passed to a native renderer.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class TrafficGraphView : View
    {
        public TrafficGraphView(UIC.AppWindows.AppWindow wnd)
        {
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
        }

        public void OnTouch(bool up)
        {
            // Release sends -1 to the clock view. A press sends the middle traffic speed from the
            // last playback info, or nothing if no info exists yet.
            if (up)
            {
                UIC.AppWindows.AppWindowsManager.CurrentWindow.OSD.DoClockViewSetTrafficValue(-1);
            }
            else
            {
                var cur = CPC.Engines.GraphPlaybackInfo.LastValue;
                if (cur != null)
                {
                    UIC.AppWindows.AppWindowsManager.CurrentWindow.OSD.DoClockViewSetTrafficValue(cur.Signal.m_TrafficSpeedMiddle);
                }
            }
        }

        public INativeTrafficGraphView Renderer;

        public interface INativeTrafficGraphView
        {
            void OnTimer();
        }

        public void OnTimer()
        {
            // Does nothing until a renderer is attached.
            if (Renderer != null)
            {
                Renderer.OnTimer();
            }
        }
    }
}
