using UIC.AppWindows;

namespace UIC.OSD.ChannelInfo.Indicators
{
    /// <summary>
    /// A button or a spacer of the indicator row, sized for small or normal buttons.
    /// </summary>
    public interface IBaseForButtonAndDiv
    {
        void OnResize(bool smallButtonMode, bool needDiv);
        double GetWidth();
    }

    public interface IIndicatorButton : IBaseForButtonAndDiv
    {
        void UpdateLogoImageAndVisible();
    }

    public abstract class IButtonsDiv : IBaseForButtonAndDiv
    {
        public abstract void SetVisible(bool v);
        public abstract double GetWidth();
        public abstract void OnResize(bool smallButton, bool needDiv);
    }

    /// <summary>
    /// The platform makes the buttons and spacers of the row.
    /// </summary>
    public interface IIndicatorButtonFactory
    {
        IIndicatorButton CreateIndicatorButton(object parent, IndicatorBase ib);
        IButtonsDiv CreateButtonsDiv(object parent);
        AppWindow GetOwnerUicWindow();
    }

    /// <summary>
    /// One indicator of the engine's state: it shows while its state holds (IsItRequiredToShow)
    /// and the row has room for it (bAllowForVisible), and a click acts on that state.
    /// </summary>
    public abstract class IndicatorBase
    {
        public class UpdateVisibleParams
        {
        }

        protected readonly IIndicatorButtonFactory _Factory;
        protected IIndicatorButton _Button;
        public readonly AppWindow OwnerAppWindow;
        public bool IsVisible2;
        public bool bAllowForVisible = true;
        protected bool _bLastVisibleState;

        protected IndicatorBase(object parent, IIndicatorButtonFactory f)
        {
            _Factory = f;
            OwnerAppWindow = f.GetOwnerUicWindow();
        }

        public IIndicatorButton Button { get { return _Button; } }

        public virtual void Create(object p)
        {
            _Button = _Factory.CreateIndicatorButton(p, this);
        }

        public virtual void UpdateVisible2(UpdateVisibleParams p)
        {
            IsVisible2 = bAllowForVisible && IsItRequiredToShow(p);
            if (IsVisible2 != _bLastVisibleState && _Button != null)
            {
                _bLastVisibleState = IsVisible2;
                _Button.UpdateLogoImageAndVisible();
            }
        }

        public abstract string GetResourceID();
        public abstract string GetToolTip();
        public abstract void OnClick();
        protected abstract bool IsItRequiredToShow(UpdateVisibleParams p);
    }
}
