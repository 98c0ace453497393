/*
 * Transparent view that receives pointer input without focus or press effects. It passes mouse
 * wheel steps to subscribers or to a global hook, and pointer capture to a native renderer.
 */
using PriroRel.MyViews.Helpers;


using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class TouchReceiverView : View
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        public TouchReceiverView()
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, ProgSharedRes.MyColors.Transparent);
            _FormsMyControlHelper.IsFocusable = false;
            _FormsMyControlHelper.IsPressEffect = false;
            // The view is kept hit-testable so it receives input.
            InputTransparent = false;
        }

        public INativeTouchReceiver Renderer;

        public interface INativeTouchReceiver
        {
            bool CapturePointer(bool enable);
        }

        public delegate void MouseWheelEventHandler(object sender, int delta);
        public event MouseWheelEventHandler MouseWheel;

        /// <summary>
        /// With subscribers, only they get the delta; otherwise the playback window's global hook
        /// gets it. Either way the result is true.
        /// </summary>
        public bool OnMouseWheel(int delta)
        {
            if (MouseWheel != null)
            {
                MouseWheel(this, delta);
                return true;
            }
            else
            {
                UIC.AppWindows.AppWindowsManager.PlaybackWindow.OnGlobalMouseWheelHook(delta);
                return true;
            }
        }

        public bool CapturePointer(bool enable)
        {
            // With no renderer attached, capture is refused and false is returned.
            if (Renderer != null)
                return Renderer.CapturePointer(enable);
            return false;
        }
    }
}
