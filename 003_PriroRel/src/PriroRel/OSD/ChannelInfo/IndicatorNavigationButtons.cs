/*
 * An indicator that hosts a row of timeshift navigation buttons instead of a single image button,
 * shown only while the right side is in timeshift navigation mode. Create adds the row to the
 * strip once. UpdateVisible2 builds the NavigationButtons on the timeshift bar the first time the
 * row becomes visible, and after that only toggles the row.
 */
using UIC.AppWindows;
using Xamarin.Forms;
using Dimentions = UIC.Dimentions;
using PriroRel.OSD.Timeshift;

namespace PriroRel.OSD.ChannelInfo
{
    class IndicatorNavigationButtons : UIC.OSD.ChannelInfo.Indicators.IndicatorBase
    {
        ChannelInfoTimeShiftModel _TSManager;
        NavigationButtons _NavigationButtons;
        StackLayout _ButtonsLayout;

        public IndicatorNavigationButtons(object parent, UIC.OSD.ChannelInfo.Indicators.IIndicatorButtonFactory  f, ChannelInfoTimeShiftModel ts) : base(parent, f)
        {
            _TSManager = ts;
        }

        public override void Create(object p)
        {
            // The parent must be a StackLayout; the row copies its spacing, and repeat calls add
            // nothing.
            StackLayout par = (StackLayout)p;
            if (_ButtonsLayout == null)
            {
                _ButtonsLayout = new StackLayout() { Orientation = StackOrientation.Horizontal };
                _ButtonsLayout.Spacing = par.Spacing;
                _ButtonsLayout.Margin = new Thickness(Dimentions.ButtonsDiv, 0, 0, 0);
                par.Children.Add(_ButtonsLayout);
            }
        }
        public override void UpdateVisible2(UpdateVisibleParams p)
        {
            // Uses _ButtonsLayout, so Create must have run first; the row changes only when
            // visibility differs from the last state.
            IsVisible2 = bAllowForVisible && IsItRequiredToShow(p);
            if (IsVisible2 != _bLastVisibleState)
            {
                if (_NavigationButtons == null && IsVisible2)
                {
                    _NavigationButtons = new NavigationButtons(_ButtonsLayout, _TSManager._PanelTimeShiftBar, OwnerAppWindow);
                }
             
                _bLastVisibleState = IsVisible2;
                _ButtonsLayout.IsVisible = IsVisible2;
            }

        }

        /// <summary>
        /// No image and no tooltip; clicks are ignored.
        /// </summary>
        public override string GetResourceID()
        {
            return "";
        }

        public override string GetToolTip()
        {
            return "";
        }

        public override void OnClick()
        {
            return;
        }

        protected override bool IsItRequiredToShow(UpdateVisibleParams p)
        {
            return base.OwnerAppWindow.RightSideManager.IsTimeshiftNavigationMode();
        }
    }
}
