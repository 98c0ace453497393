/*
 * Builds the equalizer area of the right-side panel as a grid. It holds an optional spectrum view,
 * an optional equalizer bands panel and a row with a mode caption; in TV mode that row also gets
 * image buttons. The constructor fixes the mode from the owning window, and CreateView4 must run
 * first because it builds the grid and clears both optional panels. After that, the Enable and
 * Disable methods add or remove panels. Each of them then recomputes padding and row sizes so the
 * grid matches whatever is currently shown.
 */
using PriroRel.MyViews;
using System.Collections.Generic;
using Xamarin.Forms;
using static PriroRel.MyViews.MarqueeLabel;
using UIC;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.Managers;
using UIC.RightSide;
using UIC.UIElements;

namespace PriroRel.RightSideForms.Equalizer
{
    class EqualizerPanelLayout
    {
        internal enum EEqLayoutMode
        {
            Horizontal, Vertiacal
        }

        EEqLayoutMode _EqLayoutMode;
        bool _bNeedButtons;
        bool _IsTvMode;
        double _EqMaxHeightKoof;
        internal EEqLayoutMode EqLayoutMode { get { return _EqLayoutMode; } }
        internal bool IsTvMode { get { return _IsTvMode; } }

        Grid _RootLayout = new DefaultFrameworkGrid("EqualizerPanel");
        StackLayout _EqualizerButtonsLayout = new StackLayout();
        internal FocusableCaptionLabel _EqualizerModeText = new FocusableCaptionLabel();
        internal MyViews.ImageButtonView _EqualizarButton;
        internal MyViews.ImageButtonView _TimeshiftSwitcherImageButton;
        internal MyViews.ImageButtonView _SpectrumButton;
        SpectrumView _SpectrumView;

        internal SpectrumView SpectrumView { get { return _SpectrumView; } }

        internal bool IsSpectrumEnabled { get { return _SpectrumView != null; } }

        internal EqualizerBandsPanel _EqualizerBandsPanel;
        internal bool IsEqBandsEnabled { get { return _EqualizerBandsPanel != null; } }

        public AppWindow OwnerAppWindow;

        public EqualizerPanelLayout(AppWindow w)
        {
            OwnerAppWindow = w;
            
            // All three mode flags are fixed here and never change, so a new instance is needed if
            // the window's mode or orientation changes.
            _IsTvMode = OwnerAppWindow.RightSideManager.RightSideMode == ERightSideMode.TV;
            _bNeedButtons = _IsTvMode;
            // The horizontal layout is used only for TV mode in landscape; every other case stacks
            // the parts vertically.
            _EqLayoutMode = OwnerAppWindow.DisplayState.IsPortrait || !_IsTvMode ?
                EEqLayoutMode.Vertiacal : EEqLayoutMode.Horizontal;
        }

        /// <summary>
        /// Row offset of the content rows: 1 when a top row precedes the spectrum (the vertical
        /// layout), 0 otherwise.
        /// </summary>
        int VertIndexShift;

        internal void OnDestroy()
        {
            if (_EqualizerBandsPanel != null)
                _EqualizerBandsPanel.OnDestroy();
        }

        /// <summary>
        /// The factor is stored for UpdateRowsHeight, which uses it to size the grid in portrait.
        /// With a remote control present, the caption can take focus and shows a focus effect.
        /// </summary>
        public View CreateView4(double maxHeightKoof)
        {
            _EqMaxHeightKoof = maxHeightKoof;
            CreateLayout();
            if (InputTypeManager.bRcPressent)
            {
                _EqualizerModeText._FormsMyControlHelper.IsFocusable = true;
                _EqualizerModeText._FormsMyControlHelper.IsFocusEffect = true;
            }

            return _RootLayout;
        }

        private void CreateLayout()
        {
            // panel layout
            _RootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            // In horizontal mode the bands take two thirds of the width and the spectrum one
            // third, with the button row beneath.
            if (this._EqLayoutMode == EEqLayoutMode.Horizontal)
            {
                _RootLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) });
                _RootLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                if (!_IsTvMode)
                {
                    VertIndexShift = 1;
                    _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                }
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }
            else
            {
                // In vertical mode the rows are: top row, spectrum, bands, and the auto-sized
                // button row at index 3.
                VertIndexShift = 1;
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }
            _RootLayout.ColumnSpacing = Dimentions.LeftRightBorder;


            // TV buttons layout
            _EqualizerButtonsLayout.Orientation = StackOrientation.Horizontal;
            _EqualizerButtonsLayout.VerticalOptions = LayoutOptions.Center;
            _EqualizerButtonsLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            _EqualizerButtonsLayout.Margin = new Thickness(0, Dimentions.LeftRightBorder, 0, 0);
            if (_bNeedButtons)
            {
                _EqualizarButton = new ImageButtonView(true);
                _EqualizarButton.Margin = new Thickness(0, Dimentions.ToolBarButtonDiv, Dimentions.ToolBarButtonDiv, Dimentions.ToolBarButtonDiv); // Hor. Prog; 
                _EqualizarButton.HeightRequest = _EqualizarButton.WidthRequest = Dimentions.Font_ExtraLarge;
                _EqualizarButton.Source = UIImagesManager.MyImageFromResource("equalizer");
                _EqualizarButton.IsVisible = false;

                _EqualizerButtonsLayout.Children.Add(_EqualizarButton);
            }

            _EqualizerModeText.VerticalOptions = LayoutOptions.Center;
            // Smaller display formats use the medium font so the single caption line stays
            // readable.
            if (DisplayState.DisplayFormat2 < Dimentions.MinimalFormat2ForHugeFont)
            {
                _EqualizerModeText.FontSize = Dimentions.Font_Medium;
            }
            _EqualizerModeText.HorizontalOptions = LayoutOptions.FillAndExpand;
            _EqualizerModeText.Margin = new Thickness(Dimentions.VerticalDivForElements);
            _EqualizerModeText.MaxLines = 1;
            _EqualizerModeText._FormsMyControlHelper.IsPressEffect = true;
            _EqualizerModeText.VerticalOptions = LayoutOptions.Center;

            _EqualizerButtonsLayout.Children.Add(_EqualizerModeText);

            // The TV-only buttons start hidden; other code toggles their visibility through the
            // internal fields.
            if (_bNeedButtons)
            {
                _TimeshiftSwitcherImageButton = new ImageButtonView(true);
                _SpectrumButton = new ImageButtonView(true);

                _TimeshiftSwitcherImageButton.Margin = new Thickness(Dimentions.ToolBarButtonDiv); // Hor. Prog; 
                _TimeshiftSwitcherImageButton.Source = UIImagesManager.MyImageFromResource("toolbar_now");
                _TimeshiftSwitcherImageButton.HeightRequest = _TimeshiftSwitcherImageButton.WidthRequest = Dimentions.Font_ExtraLarge;
                _TimeshiftSwitcherImageButton.IsVisible = false;
                _EqualizerButtonsLayout.Children.Add(_TimeshiftSwitcherImageButton);

                _SpectrumButton.Margin = new Thickness(Dimentions.ToolBarButtonDiv); // Hor. Prog
                _SpectrumButton.Source = UIImagesManager.MyImageFromResource("equalizer_spectrum");
                _SpectrumButton.HeightRequest = _SpectrumButton.WidthRequest = Dimentions.Font_ExtraLarge;
                _SpectrumButton.IsVisible = false;
                _EqualizerButtonsLayout.Children.Add(_SpectrumButton);
            }

            // panel layout
            if (_EqLayoutMode == EEqLayoutMode.Horizontal)
            {
                // The button row spans both columns under the side-by-side panels.
                _RootLayout.GridAdd(_EqualizerButtonsLayout, 0, 1 + VertIndexShift);
                Grid.SetColumnSpan(_EqualizerButtonsLayout, 2);
            }
            else
            {
                _RootLayout.GridAdd(_EqualizerButtonsLayout, 0, 2 + VertIndexShift);
            }
            // Both optional panels start absent; EnableSpectrumView and EnableEqBands2 create them
            // later.
            _EqualizerBandsPanel = null;
            _SpectrumView = null;
        }

        private void UpdatePadding()
        {
            // The top padding adds the vertical group gap to the border, separating the panel from
            // the content above.
            if (_SpectrumView != null || _EqualizerBandsPanel != null || _EqualizerButtonsLayout != null) // timeshift control should be always visible
            {
                this._RootLayout.Padding = new Thickness(Dimentions.LeftRightBorder, Dimentions.LeftRightBorder + Dimentions.VerticalGroupsDiv, Dimentions.LeftRightBorder, Dimentions.LeftRightBorder);
            }
            else
            {
                this._RootLayout.Padding = new Thickness(0);
            }
        }

        private void SetPanelHeightParams(View p)
        {
            // In horizontal mode each panel gets a fixed height request of 300; in vertical mode
            // it shares the star rows.
            if (_EqLayoutMode == EEqLayoutMode.Horizontal)
            {
                p.HeightRequest = 300;
                p.VerticalOptions = LayoutOptions.Fill;
            }
            else
            {
                p.VerticalOptions = LayoutOptions.FillAndExpand;
            }

        }

        internal void EnableSpectrumView()
        {
            _SpectrumView = new SpectrumView();


            SetPanelHeightParams(_SpectrumView);

            _SpectrumView.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The spectrum sits at the right column in horizontal mode and in the row after the
            // top row in vertical mode.
            if (_EqLayoutMode == EEqLayoutMode.Horizontal)
                _RootLayout.GridAdd(_SpectrumView, 1, VertIndexShift);
            else
                _RootLayout.GridAdd(_SpectrumView, 0, VertIndexShift);
            UpdatePadding();
            UpdateRowsHeight();
        }

        internal void DisableSpectrumView()
        {
            _RootLayout.Children.Remove(_SpectrumView);
            _SpectrumView = null;
            UpdatePadding();
            UpdateRowsHeight();
        }

        /// <summary>
        /// When enabling, the panel is placed and the grid resized before Init gets the equalizer
        /// API. When disabling, the panel is destroyed before it leaves the grid. Outside TV mode
        /// the caption row is shown only while the bands panel exists.
        /// </summary>
        internal void EnableEqBands2(bool en, bool save, IEqualizerIternalApi api)
        {
            if (en)
            {
                _EqualizerBandsPanel = new EqualizerBandsPanel(OwnerAppWindow);
                SetPanelHeightParams(_EqualizerBandsPanel);

                if (_EqLayoutMode == EEqLayoutMode.Horizontal)
                    _RootLayout.GridAdd(_EqualizerBandsPanel, 0, VertIndexShift);
                else
                    _RootLayout.GridAdd(_EqualizerBandsPanel, 0, 1 + VertIndexShift);
                if (!_bNeedButtons)
                    _EqualizerButtonsLayout.IsVisible = true;
                UpdatePadding();
                UpdateRowsHeight();

                _EqualizerBandsPanel.Init(api);
            }
            else
            {
                if (_EqualizerBandsPanel != null)
                    _EqualizerBandsPanel.OnDestroy();
                if (!_bNeedButtons)
                    _EqualizerButtonsLayout.IsVisible = false;
                _RootLayout.Children.Remove(_EqualizerBandsPanel);
                _EqualizerBandsPanel = null;
                UpdatePadding();
                UpdateRowsHeight();
            }
        }

        /// <summary>
        /// Rows count the optional panels that are present. Example in portrait with a factor of
        /// 0.5 and a screen height of 800: both panels give 0.5*800*2/2 = 400, one gives 200, none
        /// gives 0. Horizontal mode leaves row sizes alone.
        /// </summary>
        private void UpdateRowsHeight()
        {
            int rows = 0;

            if (_SpectrumView != null) rows++;
            if (_EqualizerBandsPanel != null) rows++;

            if (this.EqLayoutMode == EEqLayoutMode.Vertiacal)
            {
                if (OwnerAppWindow.DisplayState.IsPortrait)
                {
                    _RootLayout.HeightRequest = _EqMaxHeightKoof * OwnerAppWindow.DisplayState.ScreenHeightDip * rows / 2;
                }

                // Top
                if (this.VertIndexShift > 0)
                    _RootLayout.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);

                // Spectrum
                _RootLayout.RowDefinitions[VertIndexShift].Height = new GridLength(1, _SpectrumView != null ? GridUnitType.Star : GridUnitType.Auto);

                // EQ
                _RootLayout.RowDefinitions[VertIndexShift + 1].Height = new GridLength(1, _EqualizerBandsPanel != null ? GridUnitType.Star : GridUnitType.Auto);
            }
        }
    }
}
