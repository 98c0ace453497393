using UIC.AppWindows;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    /// <summary>
    /// A panel of the OSD: the manager creates its view, calls AfterCreate once the view is in
    /// its place, ticks it every second from the timer's thread, and destroys it when it hides.
    /// </summary>
    abstract class BaseUIPanel
    {
        public readonly AppWindow OwnerAppWindow;

        protected BaseUIPanel(AppWindow o)
        {
            OwnerAppWindow = o;
        }

        public abstract View CreateView();

        public virtual void AfterCreate()
        {
        }

        public virtual void OnTimer()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }

    /// <summary>
    /// The OSD's bar over the top of the picture.
    /// </summary>
    abstract class BaseUITopPanel : BaseUIPanel
    {
        protected BaseUITopPanel(AppWindow o) : base(o)
        {
        }
    }

    /// <summary>
    /// One of the OSD's panels over the bottom of the picture: it shows the channel handed to
    /// UpdateInformation and gets the keys first while it is shown.
    /// </summary>
    abstract class BaseUIBottomPanel : BaseUIPanel
    {
        protected BaseUIBottomPanel(AppWindow o) : base(o)
        {
        }

        public abstract void UpdateInformation(object param);

        /// <summary>
        /// True when the panel took the key.
        /// </summary>
        public abstract bool OsdOnKeypress(UICKeyEventArgs args, ref bool ProcessByGui);

        public virtual bool IsPossibleForAutoHide()
        {
            return true;
        }
    }
}
