/*
 * Provides the image button the indicators manager creates for each indicator. The button starts
 * hidden as a square sized by the small or large mode and forwards clicks to the owning
 * indicator's OnClick. When asked, it copies the indicator's visibility, image and tooltip.
 */
using Xamarin.Forms;
using PriroRel.MyViews;
using Dimentions = UIC.Dimentions;
using UIC.PlatformDepended;
using CPC.PlatformDepended;
using System.Windows.Controls;

namespace PriroRel.OSD.ChannelInfo
{
    class IndicatorButton : UIC.OSD.ChannelInfo.Indicators.IIndicatorButton
    {
        protected ImageButtonView _Button;
        IFrameworkFunctions.ToolTipHelper _ToolTipHelper = UIC.PlatformDepended.API.FrameworkFunctions.CreateToolTipHelper();
        UIC.OSD.ChannelInfo.Indicators.IndicatorBase _Owner;
        double _Width;
        public ImageButtonView Button { get {return _Button; } }

        public IndicatorButton(UIC.OSD.ChannelInfo.Indicators.IndicatorBase o)
        {
            _Owner = o;
        }

        /// <summary>
        /// Must run before OnResize, which sets sizes on _Button without a null check; it also adds
        /// the button to the parent strip.
        /// </summary>
        public void CreateButton(StackLayout parent, bool smallButtonMode)
        {
            _Button = new ImageButtonView(false);
            _Button.IsVisible = false;
            OnResize(smallButtonMode, false);
            _Button.VerticalOptions = LayoutOptions.Center;
            _Button.HorizontalOptions = LayoutOptions.Center;
            _Button._FormsMyControlHelper.Click += _Owner.OnClick;
            parent.Children.Add(_Button);
        }



        public void UpdateLogoImageAndVisible()
        {
            // Posted to the UI thread, so the owner's state is read when the delegate runs, not
            // when the call was made.
            Sync.UIRunAsync(() =>
            {
                if (_Button != null)
                {
                    _Button.UpdateLogoImage(_Owner.IsVisible2, _Owner.GetResourceID());
                    _Button.IsVisible = _Owner.IsVisible2;
                    _ToolTipHelper.SetText(_Button, _Owner.GetToolTip());
                }
            });
        }
        public double GetWidth()
        {
            return _Width;
        }

        public void OnResize(bool smallButtonMode, bool needDiv)
        {
            // Width and height get the same value, and GetWidth returns it afterwards.
            _Width = smallButtonMode ? Dimentions.OsdIndicatorButtonSize : Dimentions.ToolBarButtonSize;
            _Button.WidthRequest = _Width;
            _Button.HeightRequest = _Width;
        }


    }
}
