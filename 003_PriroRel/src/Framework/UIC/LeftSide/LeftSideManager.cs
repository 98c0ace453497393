using System.Collections.Generic;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Managers;
using UIC.MenuModels;

namespace UIC.LeftSide
{
    /// <summary>
    /// The left side of a window: which page it shows and which menu is open on it. A page opened
    /// over another one keeps it: Back returns to it, and Back on the first page closes the left
    /// side. The platform's subclass makes the page views and animates them.
    /// </summary>
    public class LeftSideManager
    {
        public ELeftSideMode LeftSideMode = ELeftSideMode.None;
        public EMenuMode MenuMode = EMenuMode.eUnknown;

        /// <summary>
        /// The context menu open over the page; eUnknown while none is.
        /// </summary>
        public EMenuMode MenuSubMode = EMenuMode.eUnknown;
        protected readonly AppWindow OwnerAppWindow;
        protected UicLeftSideUiFragment _UiFragment;

        /// <summary>
        /// Saved state of the page, used by the next page built and then dropped.
        /// </summary>
        protected MyBundle _InstanceState;

        protected ELeftSideMode _LeftSizeMode { get { return LeftSideMode; } }

        /// <summary>
        /// The caption of the page shown; "" with none.
        /// </summary>
        public string MenuCaption { get; private set; } = "";

        private DlgPanelInitParams _Params;
        private readonly Stack<KeyValuePair<ELeftSideMode, DlgPanelInitParams>> _History = new Stack<KeyValuePair<ELeftSideMode, DlgPanelInitParams>>();

        /// <summary>
        /// A window without a left side of its own: the modes change, no page is made.
        /// </summary>
        public LeftSideManager()
        {
        }

        /// <summary>
        /// Dialog pages the window raises open here.
        /// </summary>
        public LeftSideManager(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
            wnd.PopupDlgPanelRaised += SwitchMode;
        }

        /// <summary>
        /// Shows the page of mode, over the page shown (which Back returns to); None closes the
        /// left side. The same mode again gives its page the new parameters.
        /// </summary>
        public void SwitchMode(ELeftSideMode mode, DlgPanelInitParams imps)
        {
            if (mode == ELeftSideMode.None)
            {
                _History.Clear();
                Close(imps);
                return;
            }
            if (mode == LeftSideMode && _UiFragment != null)
            {
                _Params = imps;
                _UiFragment.OnUpdateOfParameter(imps);
                return;
            }
            if (LeftSideMode != ELeftSideMode.None)
                _History.Push(new KeyValuePair<ELeftSideMode, DlgPanelInitParams>(LeftSideMode, _Params));
            Open(mode, imps);
        }

        /// <summary>
        /// Back to the page before the one shown, or closes the left side.
        /// </summary>
        public void GoBack()
        {
            if (_History.Count > 0)
            {
                var prev = _History.Pop();
                Open(prev.Key, prev.Value);
            }
            else
                Close(null);
        }

        /// <summary>
        /// The Back key: the page may take it as its Cancel; otherwise the left side goes back.
        /// False when no page shows.
        /// </summary>
        public bool OnBackPressed(bool isHardwareKey)
        {
            if (LeftSideMode == ELeftSideMode.None)
                return false;
            if (_UiFragment == null || !_UiFragment.OnBackPressed(isHardwareKey))
                GoBack();
            return true;
        }

        public bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return _UiFragment != null && _UiFragment.SendSimpleCommand(cmd);
        }

        private void Open(ELeftSideMode mode, DlgPanelInitParams imps)
        {
            bool bShow = LeftSideMode == ELeftSideMode.None;
            bool fade = imps != null && imps.AnimationEffect != AnimationManager.EEffect.None;
            LeftSideMode = mode;
            _Params = imps;
            if (bShow)
                DoAnimationBeforeShow(fade);
            CreateAndSetPanel(mode, imps);
            if (bShow)
                DoAnimationAfterShow(fade);
        }

        private void Close(DlgPanelInitParams imps)
        {
            LeftSideMode = ELeftSideMode.None;
            _Params = null;
            SetMenuCaption("");
            if (_UiFragment != null)
                DoHideWithAnimation(imps);
            else
                DoSetMenuPanel(null);
        }

        protected void SetMenuCaption(string caption)
        {
            MenuCaption = caption ?? "";
        }

        /// <summary>
        /// The platform's views of the left side slide horizontally.
        /// </summary>
        protected AnimationManager.EDirection GetAnimationDirection()
        {
            return AnimationManager.EDirection.Horizontial;
        }

        /// <summary>
        /// Makes the page of mode and shows it; None removes the page. A window without a left
        /// side makes none.
        /// </summary>
        protected virtual void CreateAndSetPanel(ELeftSideMode mode, DlgPanelInitParams imps)
        {
        }

        /// <summary>
        /// Puts panel in place of the page shown; null removes it (and hides the platform's empty
        /// left side, as at start).
        /// </summary>
        protected virtual void DoSetMenuPanel(UicLeftSideUiFragment panel)
        {
            if (_UiFragment != null)
                _UiFragment.OnDestroy();
            _UiFragment = panel;
        }

        /// <summary>
        /// Removes the page; the platform animates it away first.
        /// </summary>
        protected virtual void DoHideWithAnimation(DlgPanelInitParams imps)
        {
            DoSetMenuPanel(null);
        }

        protected virtual void DoAnimationBeforeShow(bool fade)
        {
        }

        protected virtual void DoAnimationAfterShow(bool fade)
        {
        }

        /// <summary>
        /// Builds the page shown again, such as after a change of the display.
        /// </summary>
        public virtual void UpdateMenuPanelView()
        {
        }

        /// <summary>
        /// The engine's channel list changed.
        /// </summary>
        public virtual void AfterRefreshChannelList()
        {
        }

        public virtual void OnDestroy()
        {
            if (OwnerAppWindow != null)
                OwnerAppWindow.PopupDlgPanelRaised -= SwitchMode;
            _History.Clear();
            if (_UiFragment != null)
                DoSetMenuPanel(null);
        }
    }

    public static class LeftSideMode
    {
        /// <summary>
        /// No menu is open.
        /// </summary>
        public static bool IsNone(EMenuMode mode)
        {
            return mode == EMenuMode.eUnknown;
        }
    }
}
