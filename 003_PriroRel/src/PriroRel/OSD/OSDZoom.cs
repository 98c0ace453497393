/*
 * Bottom OSD panel for video zoom: a percentage label, a touch slider and, on touch devices, a
 * 100% button in a horizontal stack. Slider touches are mapped to a zoom level that is applied on
 * the UI thread. Keys step the zoom through actions, while Enter and the button set it to 100.
 * UpdateValue, called after touch changes and from UpdateInformation, rereads the zoom to refresh
 * the label and slider. Size changes fit the slider into the width left beside the button.
 */
using CPC.PlatformDepended;
using PriroRel.MyViews;
using PriroRel.MyViews.Skia;
using System;
using UIC;
using UIC.Actions;
using UIC.Actions.Items;
using UIC.Managers;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    class OSDZoom : BaseUIBottomPanel
    {
        /// <summary>
        /// Width of the 100% button plus its margins, subtracted from the slider width; zero means
        /// not yet measured.
        /// </summary>
        double _ButtonWidthAndSpace;
        double _Div;
        StackLayout _MainLayout = new StackLayout();
        DescriptionLabel _Percent = new DescriptionLabel();
        ZoomCustomView _ZoomView = new ZoomCustomView();
        TextButtonView _Zoom100Button = new TextButtonView();
        public OSDZoom(UIC.AppWindows.AppWindow o) : base(o)
        { }

        public override View CreateView()
        {
            _MainLayout.Margin = new Thickness(Math.Max(Dimentions.LeftRightBorder, Code.FTVDisplayState.RoundConterRarius));
            _MainLayout.Orientation = StackOrientation.Horizontal;
            _MainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            _MainLayout.Spacing = 0;
            _Percent.Margin = new Thickness(0, 0,Dimentions.ToolBarButtonDiv,0);
            _Percent.MinimumWidthRequest = Dimentions.TextBoxShortWidth;
            _Percent.HorizontalTextAlignment = TextAlignment.Center;
            _Percent.VerticalOptions = LayoutOptions.Center;
            _MainLayout.Children.Add(_Percent);
            _ZoomView.VerticalOptions = LayoutOptions.Center;
            _ZoomView.HeightRequest = Dimentions.ToolBarVolumeHeight;
            _MainLayout.Children.Add(_ZoomView);
            _ZoomView.TouchChanging += OnZoomTouch;
            if (InputTypeManager.bTouchPressent)
            {
                var vl = new StackLayout();
                vl.Orientation = StackOrientation.Horizontal;
                vl.HorizontalOptions = new LayoutOptions(LayoutAlignment.End, true);
                _Zoom100Button.Text = "100%";
                _Zoom100Button._FormsMyControlHelper.Click += zoom100_Click;
                _Zoom100Button.FontSize = Dimentions.Font_Medium;
                vl.Children.Add(_Zoom100Button);
                _MainLayout.Children.Add(vl);
            }
            _MainLayout.SizeChanged += _View_SizeChanged;
            return _MainLayout;
        }
        public override void AfterCreate()
        {
            base.AfterCreate();
            UpdateValue();
        }

        /// <summary>
        /// Maps the slider fraction linearly onto the zoom range, and the cast truncates. Example
        /// with ZoomMin 50, ZoomMax 200 and v 0.5: 150 * 0.5 + 50 = 125. OnKeyEvent is called on
        /// every touch, even when the value does not change.
        /// </summary>
        private void OnZoomTouch(float v)
        {
            int newV = (int)((ZoomIn.ZoomMax - ZoomIn.ZoomMin) * v + ZoomIn.ZoomMin);
            if (_ZoomView == null)
                return;
            OwnerAppWindow.AutoHideLeftSide.OnKeyEvent();
            // Only a changed value is applied. The posted work checks _ZoomView again under the
            // lock because OnDestroy may have cleared it in the meantime.
            if (_ZoomView.Value != newV)
                Sync.UIRunAsync(() =>
                {
                    lock (this)
                    {
                        if (_ZoomView != null)
                        {
                            _ZoomView.Value = newV;
                            ZoomIn.SetZoom(newV);
                            UpdateValue();
                        }
                    }
                });
        }

        private void _View_SizeChanged(object sender, EventArgs e)
        {
            if (_ZoomView == null)
                return;
            var maxW = Dimentions.ToolBarVolumeMaxWidth;
            // Button width is measured once, on the first size change after the button is laid
            // out (its width is -1 before, and stays so without touch, where it is not shown);
            // zero marks it as not yet measured.
            if (_ButtonWidthAndSpace == 0)
            {
                _Div = Dimentions.ToolBarButtonDiv;
                _ButtonWidthAndSpace = _Zoom100Button == null || _Zoom100Button.Width < 0 ? 0 : _Zoom100Button.Width + _Zoom100Button.Margin.HorizontalThickness;
            }
            // The slider gets the stack width minus its own left offset, the button space and the
            // right padding, capped at ToolBarVolumeMaxWidth. Example: 800 - 120 - 90 - 10 = 580,
            // then reduced to the cap if that is smaller.
            var w = _MainLayout.Width - _ZoomView.X - _ButtonWidthAndSpace - _MainLayout.Padding.Right;
            if (w > maxW)
                w = maxW;
            _ZoomView.WidthRequest = w;
        }

        /// <summary>
        /// The size handler is detached, and _ZoomView is nulled under the lock. The touch, size
        /// and update paths all check it, so pending work does nothing.
        /// </summary>
        public override void OnDestroy()
        {
            lock (this)
            {
                _MainLayout.SizeChanged -= _View_SizeChanged;
                _ZoomView = null;
                base.OnDestroy();
            }
        }
        /// <summary>
        /// Reads the zoom once and shows it both as label text (125 becomes "125%") and as the
        /// slider position. Does nothing after OnDestroy.
        /// </summary>
        public void UpdateValue()
        {
            lock (this)
            {
                if (_ZoomView != null)
                {
                    var val = ZoomIn.GetZoom();
                    if (_Percent != null)
                        _Percent.Text = val.ToString() + "%";
                    _ZoomView.Value = val;
                }
            }
        }
        public override void UpdateInformation(object param)
        {
            UpdateValue();
        }
        /// <summary>
        /// Follows the same key scheme as the volume panel. Enter sets the zoom to exactly 100
        /// directly instead of going through an action.
        /// </summary>
        public override bool OsdOnKeypress(UIC.Helpers.UICKeyEventArgs args, ref bool ProcessByGui)
        {
            if (!UIC.LeftSide.LeftSideMode.IsNone(OwnerAppWindow.IUIMainApi_GetMenuMode()))
                return false;
            switch (args.UpdatedKey)
            {
                case MyKeycode.KEYCODE_DPAD_LEFT:
                    if (args.bIsDown)
                        ActionsManager._m.Execute(EAction.ZoomMinusVolume);
                    return true;
                case MyKeycode.KEYCODE_DPAD_RIGHT:
                    if (args.bIsDown)
                        ActionsManager._m.Execute(EAction.ZoomPlusVolume);
                    return true;
                case MyKeycode.KEYCODE_BACK:
                    if (args.bIsDown)
                        OwnerAppWindow.OSD.IOSDPanelOwner_Close();
                    return true;
                case MyKeycode.KEYCODE_ENTER:
                    if (args.bIsDown)
                        ZoomIn.SetZoom(100);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets 100 directly, like Enter. The label and slider are not refreshed here; that happens
        /// only when UpdateInformation or a touch calls UpdateValue.
        /// </summary>
        private void zoom100_Click()
        {
            ZoomIn.SetZoom(100);
        }
    }
}
