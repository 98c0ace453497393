/*
 * Shows a bottom OSD panel of video color sliders and moves through it with the remote's arrow
 * keys. The constructor picks a brightness-only or full list, and CreateView builds a grid with
 * one ColorParameterTrackBar per VideoColorsController parameter, then a reset button.
 * _FocusedIndex is the shared cursor: values 0..Count-1 mark a bar and Count marks the reset
 * button. SetFocusIndex moves the highlight between them. OsdOnKeypress turns Up/Down into focus
 * moves and Left/Right into value steps on the focused bar. Each bar listens to its parameter's
 * OnChanged event, so keys, touch and reset all refresh its number and track.
 */
using System;
using CPC.Loc;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.Managers;
using static UIC.Dimentions;
using UIC.PlatformDepended.API;

using System.Collections.Generic;
using ProgSharedRes;
using UIC.Helpers;
using UIC.Actions;
using PriroRel.MyViews;
using PriroRel.MyViews.Helpers;

namespace PriroRel.OSD
{
    class OSDColorParameters : BaseUIBottomPanel
    {
        /// <summary>
        /// Set from !isManual in the constructor, and also forced to true by CreateView when the
        /// list holds exactly one parameter. It chooses the layout that puts the reset button
        /// beside the bar instead of below it.
        /// </summary>
        private bool _bOnlyBrightness;

        private Xamarin.Forms.StackLayout _RootLayout = new Xamarin.Forms.StackLayout();
        Xamarin.Forms.Grid _MainLayout = new Xamarin.Forms.Grid();
        private List<ColorParameterTrackBar> _ParametersView = new List<ColorParameterTrackBar>();
        TextButtonView _ResetButton = new TextButtonView();

        public OSDColorParameters(AppWindow o, bool isManual) : base(o)
        {
            _bOnlyBrightness = !isManual;
        }

        public override Xamarin.Forms.View CreateView()
        {
            _MainLayout.Padding = LeftRightBorder;
            _MainLayout.RowSpacing = VerticalDivForElements;

            _MainLayout.BackgroundColor = ProgSharedRes.MyColors.ButtonBackColor;

            _MainLayout.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition() { Width = Xamarin.Forms.GridLength.Auto });
            _MainLayout.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition() { Width = Xamarin.Forms.GridLength.Auto});
            _MainLayout.ColumnSpacing = ButtonsDiv;
            _MainLayout.HorizontalOptions = Xamarin.Forms.LayoutOptions.Fill;

            int index = 0;

            List<VideoColorsController.ColorParameter> list;
            // In brightness-only mode the list can end up empty when the controller returns no
            // brightness parameter. The full mode takes whatever list GetAllColorParameters
            // returns.
            if (_bOnlyBrightness)
            {
                list = new List<VideoColorsController.ColorParameter>();
                var brightness = UIC.Managers.VideoColorsController.GetBrightnessColorParameter();
                if (brightness != null)
                    list.Add(brightness);
            }
            else
            {
                list = UIC.Managers.VideoColorsController.GetAllColorParameters();
            }
            // Any single-entry list, not just brightness, gets the compact layout from here on.
            if (list.Count == 1)
                _bOnlyBrightness = true;

            foreach (var p in list)
            {
                // Passing true when there is only one bar leaves out that bar's caption column.
                var b = new ColorParameterTrackBar(OwnerAppWindow, p, list.Count == 1);
                _ParametersView.Add(b);
                FrameworkConverter.GridAdd(_MainLayout, b, 0, index++);
            }

            _ResetButton.Text = g.GetString("Relation reset");
            _ResetButton._FormsMyControlHelper.Click += ResetValues;
            ResetButtonBackground();

            // For example, with one bar the reset button goes to column 1, row 0, next to it. With
            // three bars it goes to column 0, row 3, under them. Max keeps the row at 0 when there
            // are no bars.
            if (_bOnlyBrightness)
            {
                FrameworkConverter.GridAdd(_MainLayout, _ResetButton, 1, Math.Max(0, _ParametersView.Count - 1));
            }
            else
            {
                FrameworkConverter.GridAdd(_MainLayout, _ResetButton, 0, _ParametersView.Count);
            }

            // The first bar takes the focus, so that Left and Right step it at once; with no bar
            // _FocusedIndex stays -1.
            if (_ParametersView.Count > 0)
                SetFocusIndex(0);

            _RootLayout.Children.Add(_MainLayout);
            _RootLayout.HorizontalOptions = Xamarin.Forms.LayoutOptions.CenterAndExpand;
            return _RootLayout;
        }

        private void ResetButtonBackground()
        {
            _ResetButton.BackgroundColor = MyColors.Transparent;
        }

        /// <summary>
        /// Callers must pass 0..Count, where Count means the reset button. The old highlight is
        /// cleared before the new one is set, so only one element is ever painted with
        /// FocusedColor. Repeating the current index returns early and leaves the colors alone.
        /// </summary>
        public void SetFocusIndex(int index)
        {
            if (_FocusedIndex == index)
                return;

            if (_FocusedIndex >= 0)
            {
                if (_FocusedIndex == _ParametersView.Count)
                {
                    ResetButtonBackground();
                }
                else
                {
                    _ParametersView[_FocusedIndex].BackgroundColor = MyColors.Transparent;
                }
            }

            _FocusedIndex = index;

            if (_FocusedIndex == _ParametersView.Count)
            {
                _ResetButton.BackgroundColor = MyColors.FocusedColor;
            }
            else
            {
                _ParametersView[_FocusedIndex].BackgroundColor = MyColors.FocusedColor;
            }
        }

        /// <summary>
        /// Starts at -1, meaning nothing is highlighted, so the first SetFocusIndex call has no
        /// previous element to clear.
        /// </summary>
        private int _FocusedIndex = -1;

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        private void ResetValues()
        {
            foreach (var v in _ParametersView)
            {
                v.Reset();
            }
        }
        public override void UpdateInformation(object param)
        {
        }

        bool bCyclicMoving { get { return true; } }


        public override bool OsdOnKeypress(UICKeyEventArgs args, ref bool ProcessByGui)
        {
            // While a left-side menu is open, the keys are reported as unhandled so that menu gets
            // them instead.
            if (!LeftSideMode.IsNone(OwnerAppWindow.IUIMainApi_GetMenuMode()))
            {
                return false;
            }

            switch (args.UpdatedKey)
            {
                case MyKeycode.DPAD_LEFT:
                    if (args.bIsDown)
                    {
                        // On the reset button, Left and Right don't step anything. They send the
                        // focus back to the first bar.
                        if (_ParametersView.Count == _FocusedIndex)
                        {
                            SetFocusIndex(0);
                        }
                        else
                        {
                            _ParametersView[_FocusedIndex].ColorParameter.DoDecStep();
                        }
                    }
                    return true;
                case MyKeycode.DPAD_RIGHT:
                    if (args.bIsDown)
                    {
                        if (_ParametersView.Count == _FocusedIndex)
                        {
                            SetFocusIndex(0);
                        }
                        else
                        {
                            _ParametersView[_FocusedIndex].ColorParameter.DoIncStep();
                        }
                    }
                    return true;
                case MyKeycode.DPAD_UP:
                    // bCyclicMoving returns true, so the wrap-around formula is used. It is (index
                    // - 1) modulo Count+1. With 3 bars, Up from bar 0 gives (0+3)%4 = 3, the reset
                    // button, and Down from 3 gives 4%4 = 0.
                    if (args.bIsDown)
                        SetFocusIndex(bCyclicMoving ? (_FocusedIndex + _ParametersView.Count + 1 - 1) % (_ParametersView.Count + 1) : Math.Max(0, _FocusedIndex - 1));
                    return true;
                case MyKeycode.DPAD_DOWN:
                    if (args.bIsDown)
                        SetFocusIndex(bCyclicMoving ? (_FocusedIndex + 1) % (_ParametersView.Count + 1) : Math.Min(_FocusedIndex + 1, _ParametersView.Count));
                    return true;
                // Enter on the reset button resets every parameter and keeps the panel open. Enter
                // on a bar closes the OSD and keeps the values already applied.
                case MyKeycode.ENTER:
                    if (args.bIsDown)
                    {
                        if (_ParametersView.Count == _FocusedIndex)
                        {
                            ResetValues();
                        }
                        else
                        {
                            OwnerAppWindow.OSD.IOSDPanelOwner_Close();
                        }
                    }
                    return true;
                case MyKeycode.BACK:
                    if (args.bIsDown)
                        OwnerAppWindow.OSD.IOSDPanelOwner_Close();
                    return true;
            }

            return false;
        }


        /// <summary>
        /// One row of the panel: a numeric value label, a ColorParameterCustomView track, and an
        /// optional caption. It is focusable so the outer panel can recolor its background to show
        /// focus.
        /// </summary>
        private class ColorParameterTrackBar : FocusableGrid
        {
            private VideoColorsController.ColorParameter _ColorParameter;
            public VideoColorsController.ColorParameter ColorParameter { get { return _ColorParameter; } }
            private AppWindow OwnerAppWindow;

            private ColorParameterCustomView _ValueView;

            private PriroRel.MyViews.DescriptionLabel _Description = new PriroRel.MyViews.DescriptionLabel();

            private PriroRel.MyViews.DescriptionLabel _ValueTextView = new PriroRel.MyViews.DescriptionLabel();

            public ColorParameterTrackBar(AppWindow wnd, VideoColorsController.ColorParameter colorParameter, bool isSingleTrack)
            {
                _ColorParameter = colorParameter;

                OwnerAppWindow = wnd;

                _ValueView = new ColorParameterCustomView(colorParameter);
                _ValueView.WidthRequest = ToolBarVolumeMaxWidth;

                _ValueTextView.WidthRequest = TextBox2NumberWidth;

                _ValueTextView.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
                _ValueTextView.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;

                this.Padding = new Xamarin.Forms.Thickness(LeftRightBorder, 0, LeftRightBorder, 0);

                this.ColumnSpacing = LeftRightBorder;
                // The column widths come from the requested widths, so the label and track keep a
                // fixed size. The caption column sizes to its text.
                this.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition() { Width = _ValueTextView.WidthRequest });
                this.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition() { Width = _ValueView.WidthRequest });
                if (!isSingleTrack)
                    this.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition() { Width = Xamarin.Forms.GridLength.Auto });

                _ValueView.HeightRequest = Math.Min(ToolBarVolumeHeight, ToolBarButtonSize);
                _ValueView.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
                _ValueView.TouchChanging += OnValueChanging;

                FrameworkConverter.GridAdd(this, _ValueView, 1, 0);
                FrameworkConverter.GridAdd(this, _ValueTextView, 0, 0);
                if (!isSingleTrack)
                {
                    FrameworkConverter.GridAdd(this, _Description, 2, 0);
                    _Description.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
                    _Description.Text = _ColorParameter.Caption;
                }
                SetText();

                // All value changes come back through this handler, whether they come from key
                // steps, touch or Reset. That keeps the label and track in step with the
                // parameter.
                colorParameter.OnChanged += OnChanged;
            }

            void OnChanged()
            {
                SetText();
                _ValueView.MyInvalidate();
            }

            private void SetText()
            {
                _ValueTextView.Text = _ColorParameter.GetValue().ToString();
            }
            public void Reset()
            {
                _ColorParameter.Reset();
            }
            /// <summary>
            /// Touch dragging counts as user activity for the auto-hiding left side. The float from
            /// the track is converted with VideoColorsController.FromFloat before it is stored,
            /// which then raises OnChanged.
            /// </summary>
            private void OnValueChanging(float value, bool up)
            {
                OwnerAppWindow.AutoHideLeftSide.OnKeyEvent();

                _ColorParameter.SetValue(VideoColorsController.FromFloat(value));
            }
        }
    }
}
