/*
 * Base implementation of the app main window interface in which every virtual member does nothing
 * or returns a neutral value. Handles are zero, the video-size query returns false, the position
 * is an empty rectangle and the full-screen mode is Normal. Subclasses override what their
 * platform supports. They use the protected Raise methods to fire the menu-visibility and
 * size-changed events, which do nothing when no handler is attached.
 */
using System;
using UIC;

namespace PriroRel.PlatformDependedCode
{
    public class IFtvOsWindowApi : UIC.AppWindows.IAppMainWindow
    {
        /// <summary>
        /// Passes the new width and height directly instead of through an EventArgs object.
        /// </summary>
        public delegate void MySizeChangedEventHandler(double width, double height);

		public event System.EventHandler OnMenuVisibleChange;
        public event MySizeChangedEventHandler MySizeChangedEvent;
        protected void RaiseOnMenuVisibleChange()
        {
            if (OnMenuVisibleChange != null)
            {
                OnMenuVisibleChange(this, EventArgs.Empty);
            }
        }

        protected void RaiseMySizeChangedEvent(double width, double height)
        {
            if (MySizeChangedEvent != null)
            {
                MySizeChangedEvent(width, height);
            }
        }

        public virtual void SetMenuVisible(bool visible)
        {
        }

        public virtual void SetNativeWindowManager(object nativeWindowManager)
        {
        }

        public virtual void OnActive() { }

        public virtual void OnClose() { }

        public virtual void AsyncCloseWindow() { }

        public virtual void OnSkin() { }

    public virtual IntPtr GetWindowHandle() { return IntPtr.Zero; }

    public virtual IntPtr GetVideoParentWindowHandle() { return IntPtr.Zero; }

    /// <summary>
    /// Returning false leaves w and h exactly as the caller passed them.
    /// </summary>
    public virtual bool GetActualSizeForVideo(ref double w, ref double h) { return false; }
    public virtual UICRectInt GetPositionAndSize() {  return new UICRectInt(); }

    public virtual void IAppMainWindow_SetTopmost(bool topmost) { }

    public virtual void IAppMainWindow_Minimize() { }

    public virtual UIC.UIManager.EAppMainWindowFullScreenMode IAppMainWindow_GetFullscreenMode() { return UIC.UIManager.EAppMainWindowFullScreenMode.Normal; }

    public virtual void IAppMainWindow_SetFullscreenMode(UIC.UIManager.EAppMainWindowFullScreenMode mode) { }
}
}
