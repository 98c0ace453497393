using PriroRel.MyViews;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// A square picture button of a toolbar: it adds itself to its group, runs OnClick on a tap,
    /// and shows while its modes want it (IsNeedVisible) and the toolbar has room for it.
    /// </summary>
    abstract class TopButtonBase : ImageButtonView, ITopPanelItem
    {
        public readonly TopButtonsParams _ButtonBaseParams;
        bool _bNeedVisible = true;
        bool _bFits = true;

        protected AppWindow OwnerAppWindow { get { return _ButtonBaseParams.OwnerAppWindow; } }

        protected TopButtonBase(IGroup group, TopButtonsParams p, string imageId) : base(true)
        {
            _ButtonBaseParams = p;
            ITopPanelItem_UpdateAfterScale();
            UpdateLogoImage(true, imageId);
            _FormsMyControlHelper.Click += OnClick;
            group.AddChild(this);
        }

        protected abstract void OnClick();

        protected virtual bool IsNeedVisible(ELeftSideMode left, ERightSideMode right)
        {
            return true;
        }

        public void SetFocusable(bool focusable)
        {
            _FormsMyControlHelper.IsFocusable = focusable;
        }

        public void OnUpdateVisible(ELeftSideMode left, ERightSideMode right)
        {
            _bNeedVisible = IsNeedVisible(left, right);
            IsVisible = _bNeedVisible && _bFits;
        }

        public bool ITopPanelItem_UpdateWidthPull(ref double w)
        {
            double size = _ButtonBaseParams._LocalToolBarButtonSize;
            _bFits = w >= size;
            IsVisible = _bNeedVisible && _bFits;
            if (IsVisible)
                w -= size;
            return IsVisible;
        }

        public void ITopPanelItem_UpdateAfterScale()
        {
            WidthRequest = HeightRequest = _ButtonBaseParams._LocalToolBarButtonSize;
        }

        public bool ITopPanelItem_RequestFocusIfVisible()
        {
            if (!IsVisible)
                return false;
            Focus();
            return true;
        }

        public virtual void OnDestroy()
        {
            _FormsMyControlHelper.Click -= OnClick;
        }
    }

    /// <summary>
    /// A toolbar button that opens a context menu at its place on the screen.
    /// </summary>
    abstract class TopButtonMenuBase : TopButtonBase
    {
        public enum EContextMenuPlace { TopRight }

        public readonly EContextMenuPlace Place;

        protected TopButtonMenuBase(IGroup group, TopButtonsParams p, EContextMenuPlace place) : base(group, p, "menu")
        {
            Place = place;
        }
    }

    /// <summary>
    /// A toolbar button that shows while a state of the engine holds; it looks at the engine
    /// every checkMs on a timer.
    /// </summary>
    abstract class TopButtonStateInd : TopButtonBase
    {
        readonly System.Threading.Timer _Timer;
        bool _bOn;

        protected TopButtonStateInd(IGroup group, TopButtonsParams p, string imageId, int checkMs) : base(group, p, imageId)
        {
            _bOn = IsStateOn();
            OnUpdateVisible(ELeftSideMode.None, ERightSideMode.None);
            _Timer = new System.Threading.Timer(s => OnTimer(), null, checkMs, checkMs);
        }

        protected abstract bool IsStateOn();

        void OnTimer()
        {
            if (IsStateOn() == _bOn)
                return;
            _bOn = !_bOn;
            CPC.PlatformDepended.Sync.UIRunAsync(() => OnUpdateVisible(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode));
        }

        protected override bool IsNeedVisible(ELeftSideMode left, ERightSideMode right)
        {
            return _bOn;
        }

        public override void OnDestroy()
        {
            _Timer.Dispose();
            base.OnDestroy();
        }
    }
}
