/*
 * Arranges the equalizer area in one root grid holding a buttons row, an optional spectrum view
 * and an optional bands panel. FactoryCreate picks a TV, portrait or landscape subclass from the
 * window's mode and orientation. DoCreateLayout builds the grid through that subclass and hooks
 * grid resizes to SetPanelHeightParams. The Enable and Disable methods then add or remove the
 * spectrum view and bands panel at run time, recomputing padding and sizes each time. The
 * subclasses decide where each piece sits and how tall it may grow.
 */
using Xamarin.Forms;

namespace PriroRel.RightSideForms.Equalizer
{
    abstract class EqualizerPanelLayoutBase
    {
        protected EqualizerButtonsPanel _EqualizerButtonsPanel;
        protected View _AudioVisualizationView;
        internal EqualizerBandsPanel _EqualizerBandsPanel;
        protected Grid _RootLayout = new DefaultFrameworkGrid("EqualizerPanel");
        protected EqualizerPanel _EqualizerPanel;

        internal EqualizerButtonsPanel EqualizerButtonsPanel { get { return _EqualizerButtonsPanel; } }

        /// <summary>
        /// A part counts as enabled just while its field is non-null; the Enable and Disable
        /// methods keep these fields and the grid's children in step.
        /// </summary>
        internal bool IsVisualizationEnabled { get { return _AudioVisualizationView != null; } }
        internal bool IsEqBandsEnabled { get { return _EqualizerBandsPanel != null; } }

        public EqualizerPanelLayoutBase(EqualizerPanel eqPanel)
        {
            _EqualizerPanel = eqPanel;
            _EqualizerButtonsPanel = new EqualizerButtonsPanel(eqPanel);
        }

        internal virtual void OnDestroy()
        {
            if (_EqualizerBandsPanel != null)
                _EqualizerBandsPanel.OnDestroy();
        }

        /// <summary>
        /// The size handler is hooked before the grid is built, so every later resize reruns the
        /// subclass sizing. After CreateLayout both optional parts are reset to null, so the
        /// spectrum view and bands start disabled until their Enable methods run.
        /// </summary>
        public View DoCreateLayout() 
		{
            _RootLayout.SizeChanged += _RootLayout_SizeChanged;
			CreateLayout();
            _EqualizerBandsPanel = null; _AudioVisualizationView = null;
            return _RootLayout;
        }

        private void _RootLayout_SizeChanged(object sender, System.EventArgs e)
        {
            SetPanelHeightParams();
        }

        abstract protected void CreateLayout();
        abstract protected void SetPanelHeightParams();

        abstract public void AddTouchTransparencyView(View view);
        abstract protected void AddAudioVisualizationToRootLayout(Xamarin.Forms.View av);
        abstract protected void AddEqBandsToRootLayout(Xamarin.Forms.View av);

        /// <summary>
        /// When there is any content, the padding is the side border on left, right and bottom, and
        /// border plus group spacing on top; an empty panel gets none. The buttons panel counts as
        /// content once created, since it always holds the caption.
        /// </summary>
        void UpdatePadding()
        {
            if (_AudioVisualizationView != null || _EqualizerBandsPanel != null || _EqualizerButtonsPanel.IsAnyButtons)
                _RootLayout.Padding = new Thickness(UIC.Dimentions.LeftRightBorder, UIC.Dimentions.LeftRightBorder + UIC.Dimentions.VerticalGroupsDiv, UIC.Dimentions.LeftRightBorder, UIC.Dimentions.LeftRightBorder);
            else
                _RootLayout.Padding = new Thickness(0);
        }

        /// <summary>
        /// Does nothing while the spectrum view is disabled, since the cast then yields null.
        /// </summary>
        public void AudioVisualizationUpdateValues()
        {
            var spectrum = _AudioVisualizationView as PriroRel.MyViews.Skia.SpectrumView;
            if (spectrum != null)
                spectrum.UpdateValuesAndCheck();
        }

        /// <summary>
        /// Each call makes a fresh SpectrumView. Padding and heights are recomputed after it joins
        /// the grid, so the subclass sizing sees it present.
        /// </summary>
        internal void EnableVisualizationView()
        {
            _AudioVisualizationView = new PriroRel.MyViews.Skia.SpectrumView();
            _AudioVisualizationView.HorizontalOptions = LayoutOptions.FillAndExpand;
            AddAudioVisualizationToRootLayout(_AudioVisualizationView);
            UpdatePadding();
            SetPanelHeightParams();
        }

        /// <summary>
        /// When the view is already disabled, only the padding and sizes are recomputed.
        /// </summary>
        internal void DisableVisualizationView()
        {
            if (_AudioVisualizationView != null)
                _RootLayout.Children.Remove(_AudioVisualizationView);
            _AudioVisualizationView = null;
            UpdatePadding();
            SetPanelHeightParams();
        }

        /// <summary>
        /// With en true, builds a new bands panel, sizes it before it joins the grid, and shows the
        /// buttons row when that row has no image buttons; Init comes last, once the panel is in
        /// place. With en false, destroys and removes the current panel and hides that same row
        /// again. A row holding image buttons stays visible either way.
        /// </summary>
        internal void EnableEqBands2(bool en, bool save, IEqualizerIternalApi api)
        {
            if(en)
            {
                _EqualizerBandsPanel = new EqualizerBandsPanel(_EqualizerPanel.OwnerAppWindow);
                _EqualizerBandsPanel.VerticalOptions = LayoutOptions.FillAndExpand;
                SetPanelHeightParams();
                AddEqBandsToRootLayout(_EqualizerBandsPanel);
				if(!_EqualizerButtonsPanel.bNeedButtons)
				{
	                _EqualizerButtonsPanel.IsVisible = true;
				}
                UpdatePadding();

                _EqualizerBandsPanel.Init(api);
            }
            else
            {
                if (_EqualizerBandsPanel != null)
                    _EqualizerBandsPanel.OnDestroy();
                 
                if (!_EqualizerButtonsPanel.bNeedButtons)
                {
                    _EqualizerButtonsPanel.IsVisible = false;
                }

                _RootLayout.Children.Remove(_EqualizerBandsPanel);
                _EqualizerBandsPanel = null;
                UpdatePadding();
                SetPanelHeightParams();
            }
        }

        /// <summary>
        /// Fullscreen right-side mode is checked before orientation, so a portrait fullscreen
        /// window still gets the TV layout.
        /// </summary>
        public static EqualizerPanelLayoutBase FactoryCreate(EqualizerPanel eqPanel)
        {
            if (eqPanel.OwnerAppWindow.RightSideManager.RightSideMode == UIC.RightSide.ERightSideMode.FULLSCREEN)
                return new EqualizerPanelLayout_TV(eqPanel);
            if (eqPanel.OwnerAppWindow.DisplayState.IsPortrait)
                return new EqualizerPanelLayout_RadioPortrait(eqPanel);
            else
                return new EqualizerPanelLayout_RadioLandscape(eqPanel);
        }
	}

    internal class EqualizerPanelLayout_RadioLandscape: EqualizerPanelLayoutBase
    {
        public EqualizerPanelLayout_RadioLandscape(EqualizerPanel eqPanel) : base(eqPanel)
        {

        }

        /// <summary>
        /// Three rows: a star row taking the leftover height for the spectrum or touch view, an
        /// auto row for the bands, and an auto row for the buttons panel, which is added here.
        /// </summary>
        protected override void CreateLayout()
        {
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            FrameworkConverter.GridAdd(_RootLayout, _EqualizerButtonsPanel.Create(), 0, 2);
        }

        public override void AddTouchTransparencyView(View view)
        {
            FrameworkConverter.GridAdd(_RootLayout, view, 0, 0);
        }

        protected override void AddAudioVisualizationToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _AudioVisualizationView, 0, 0);
        }

        protected override void AddEqBandsToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _EqualizerBandsPanel, 0, 1);
        }

        /// <summary>
        /// The bands height follows the grid's own height less its padding, row spacing and
        /// buttons row, kept within 0 to 300. Before the grid is measured its height is negative,
        /// so this gives 0; 450 left for the bands gives 300.
        /// </summary>
        protected override void SetPanelHeightParams()
        {
            if(_EqualizerBandsPanel!=null)
            {
                var screenHeight = _RootLayout.Height - _RootLayout.Padding.VerticalThickness - 2 * _RootLayout.RowSpacing - _EqualizerButtonsPanel.Height;
                if (screenHeight < 0)
                    screenHeight = 0;
                if(screenHeight>300)
                    screenHeight = 300;

                _EqualizerBandsPanel.HeightRequest = screenHeight;
            }
            
            // The spectrum view just fills its star row and gets no explicit height here.
            if(_AudioVisualizationView!= null)
                _AudioVisualizationView.VerticalOptions = LayoutOptions.FillAndExpand;
        }
    }

    internal class EqualizerPanelLayout_RadioPortrait : EqualizerPanelLayoutBase
    {
        double _EqMaxHeightKoof;

        public EqualizerPanelLayout_RadioPortrait(EqualizerPanel eqPanel) : base(eqPanel)
        {
            _EqMaxHeightKoof = 0.5;
        }

        /// <summary>
        /// All three rows size to their content, so the HeightRequest set by SetPanelHeightParams
        /// decides how tall the spectrum row is.
        /// </summary>
        protected override void CreateLayout()
        {
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            FrameworkConverter.GridAdd(_RootLayout, _EqualizerButtonsPanel.Create(), 0, 2);
        }

        public override void AddTouchTransparencyView(View view)
        {
            FrameworkConverter.GridAdd(_RootLayout, view, 0, 0);
        }

        protected override void AddAudioVisualizationToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _AudioVisualizationView, 0, 0);
        }

        protected override void AddEqBandsToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _EqualizerBandsPanel, 0, 1);
        }

        /// <summary>
        /// Starts from the screen height in device-independent units clamped to 0..300, and halves
        /// it when the bands are also shown. Only the spectrum view gets this height; the bands
        /// size themselves. For example, a 640 screen gives 300, or 150 with bands.
        /// </summary>
        protected override void SetPanelHeightParams()
        {
            double screenHeight = _EqualizerPanel.OwnerAppWindow.DisplayState.ScreenHeightDip;
            if (screenHeight < 0)
                screenHeight = 0;
            if (screenHeight > 300)
                screenHeight = 300;

            if (_AudioVisualizationView != null && _EqualizerBandsPanel != null)
                screenHeight = screenHeight / 2;
            if (_AudioVisualizationView != null)
                _AudioVisualizationView.HeightRequest = screenHeight;
        }
	}

    internal class EqualizerPanelLayout_TV : EqualizerPanelLayoutBase
    {
        double _EqMaxHeightKoof;

        public EqualizerPanelLayout_TV(EqualizerPanel eqPanel) : base(eqPanel)
        {
            // Share of the screen height the spectrum view may take: half in LARGE size mode, a
            // third otherwise.
            _EqMaxHeightKoof = eqPanel.OwnerAppWindow.DisplayState.SizeMode == UIC.DisplayState.ESizeMode.LARGE ? 0.5 : 1.0 / 3.0;
        }

        /// <summary>
        /// Two columns in a 2:1 ratio and two auto rows. The bands sit in column 0 row 0 with the
        /// buttons under them, and the spectrum or touch view sits in column 1 row 0.
        /// SetPanelHeightParams replaces both columns by index, so both must exist before it runs.
        /// </summary>
        protected override void CreateLayout()
        {
            _RootLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) });
            _RootLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            _RootLayout.ColumnSpacing = UIC.Dimentions.LeftRightBorder;

            FrameworkConverter.GridAdd(_RootLayout, _EqualizerButtonsPanel.Create(), 0, 1);
        }

        public override void AddTouchTransparencyView(View view)
        {
            FrameworkConverter.GridAdd(_RootLayout, view, 1, 0);
        }

        protected override void AddAudioVisualizationToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _AudioVisualizationView, 1, 0);
        }

        protected override void AddEqBandsToRootLayout(View av)
        {
            FrameworkConverter.GridAdd(_RootLayout, _EqualizerBandsPanel, 0, 0);
        }

        /// <summary>
        /// With both parts present the columns keep 2:1. With one part, its column takes the star
        /// width and the other collapses to Auto; for example, bands only gives 1* and Auto. The
        /// spectrum height is the screen height times the share, clamped to 0..300: 720 × 1/3 gives
        /// 240, while 720 × 0.5 gives 360 and is cut to 300.
        /// </summary>
        protected override void SetPanelHeightParams()
        {
            if (_EqualizerBandsPanel != null && _AudioVisualizationView != null)
            {
                _RootLayout.ColumnDefinitions[0] = new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) };
                _RootLayout.ColumnDefinitions[1] = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
            }
            else
            {
                _RootLayout.ColumnDefinitions[0] = new ColumnDefinition() { Width = new GridLength(1, _EqualizerBandsPanel!=null ? GridUnitType.Star : GridUnitType.Auto) };
                _RootLayout.ColumnDefinitions[1] = new ColumnDefinition() { Width = new GridLength(1, _AudioVisualizationView != null ? GridUnitType.Star: GridUnitType.Auto) };
            }

            var screenHeight = _EqualizerPanel.OwnerAppWindow.DisplayState.ScreenHeightDip * _EqMaxHeightKoof;
			if (screenHeight < 0)
				screenHeight = 0;
			if (screenHeight > 300)
				screenHeight = 300;

			if (_AudioVisualizationView != null)
                _AudioVisualizationView.HeightRequest = screenHeight;
        }
    }
}
