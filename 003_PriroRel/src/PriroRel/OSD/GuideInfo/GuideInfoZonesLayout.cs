/*
 * Lays out the guide-info panel as a Grid of named zones and moves the right panel between a third
 * column and an extra bottom row. Init builds the grid with four auto rows and two columns, places
 * the zones and then applies the right-panel placement. The bRightPanelVisible setter re-runs that
 * placement whenever the value changes. A SizeChanged handler switches a portrait-phone style that
 * adds or removes a fifth row, and it shares that row index with the right-panel code.
 */
using System;
using PriroRel.MyViews;
using UIC.AppWindows;
using UIC;
using Xamarin.Forms;

namespace PriroRel.OSD.GuideInfo {
    class GuideInfoZonesLayout {
        protected Grid _Grid;
        public Layout RootView
        {
            get {
                return _Grid;
            }
        }

        /// <summary>
        /// False here, so the indicator-zone placements below are skipped unless a derived layout
        /// overrides this.
        /// </summary>
        public virtual bool bNeedIndicatorsInOsd
        {
            get {
                return false;
            }
        }

        /// <summary>
        /// Tracks the portrait style last applied, so the handler acts only when the mode flips.
        /// </summary>
        private bool _PortretPhoneStyle;



        public CaptionLabel TopCaptionCaptionLabel = new CaptionLabel();       // tagChannelNameView

        public Image LogoView = new Image();                                // tagChannelLogoView

        public StackLayout EpgCaptionZone = new StackLayout();                                  // tagEpgCaptionZone

        protected bool _bLongCaptionMode;
        public virtual bool bLongCaptionMode
        {
            get {
                return _bLongCaptionMode;
            }

            set {
                _bLongCaptionMode = value;
            }
        }

        public StackLayout RightPanelZone = new StackLayout();                                                          // tagRightPanelLayout
        public Grid LeftBottomZone = new DefaultFrameworkGrid("LeftBottomZone");                                    // tagCurrentEpgLayout

        public StackLayout TimeshiftPanelZone = new StackLayout();

        /// <summary>
        /// Positioned by this class only when bNeedIndicatorsInOsd is true; it is not added to the
        /// grid here.
        /// </summary>
        public StackLayout IndicatorsZone2 = new StackLayout();       //OSD only


        protected AppWindow OwnerAppWindow;


        bool _bRightPanelVisible = true;
        /// <summary>
        /// Row index 4, the first row after the four rows that Init creates.
        /// </summary>
        private const int BOTTOM_RIGHT_PABEL_ROW = 4;
        /// <summary>
        /// When true, a hidden right panel is moved into the bottom row instead of being dropped
        /// from the grid.
        /// </summary>
        protected virtual bool bNeedRightPanelInButtonIfNoSpaceInRight { get { return true; } }

        /// <summary>
        /// Init is virtual and runs from the constructor, so an override runs before a derived
        /// constructor's own body.
        /// </summary>
        public GuideInfoZonesLayout(AppWindow w)
        {
            this.OwnerAppWindow = w;
            Init();
        }

        /// <summary>
        /// True only when the OS supports drag-and-drop windows and the right side shows signal
        /// level and quality or the audio PID list.
        /// </summary>
        public bool IsDragAndFromByCaption()
        {
            if (!DisplayState.IsOsSupportedDragAndDropWnd)
            {
                return false;
            }

            UIC.RightSide.ERightSideMode rightSideMode = OwnerAppWindow.RightSideManager.RightSideMode;

            return rightSideMode == UIC.RightSide.ERightSideMode.SIGNAL_LEVEL_AND_QUALITY
                   ||
                   rightSideMode == UIC.RightSide.ERightSideMode.AUDIO_PIDS_LIST
                ;
        }

        protected virtual void Init()
        {
            // Created once and added or removed by reference, so the same third column can be
            // taken out and put back.
            _RightColumnCopy = new ColumnDefinition()
            {
                Width = new GridLength(1, GridUnitType.Star)
            };

            //Init Layout
            _Grid = new DefaultFrameworkGrid("ChannelInfoZonesLayout.Grid") 
                            {
                                RowDefinitions = 
                                    {
                                        new RowDefinition() { Height = GridLength.Auto },
                                        new RowDefinition() { Height = GridLength.Auto },
                                        new RowDefinition() { Height = GridLength.Auto },
                                        new RowDefinition() { Height = GridLength.Auto }
                                    },

                                ColumnDefinitions =
                                    {
                                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },      //1
                                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }       //2
                                    },

                                Margin = new Thickness
                                    (
                                    UIC.Dimentions.LeftRightBorder, 
                                    UIC.Dimentions.LeftRightBorder/2,
                                    UIC.Dimentions.LeftRightBorder,
                                    UIC.Dimentions.LeftRightBorder
                                    )
                            };



            // GridAdd takes column then row: the caption goes to column 1 of row 0, and the logo
            // spans rows 0–1 of column 0.
            _Grid.GridAdd(TopCaptionCaptionLabel, 1, 0);
            _Grid.GridAdd(LogoView, 0, 0);
            Grid.SetRowSpan(LogoView, 2);
            _Grid.GridAdd(EpgCaptionZone, 1, 1);

            // The left-bottom zone spans both first columns of row 2; the timeshift zone sits in
            // row 3.
            _Grid.GridAdd(LeftBottomZone, 0, 2);
            Grid.SetColumnSpan(LeftBottomZone, 2);

            LeftBottomZone.VerticalOptions = LayoutOptions.Fill;
            LeftBottomZone.Margin = new Thickness
                (
                0,
                UIC.Dimentions.CaptionAndDescriptionMinusDiv,
                0,0
                );

            _Grid.GridAdd(TimeshiftPanelZone, 0, 3);

            RightPanelZone.Margin = new Thickness(0, UIC.Dimentions.CaptionAndDescriptionMinusDiv, 0, 0);
            RightPanelZone.Padding = new Thickness(UIC.Dimentions.LeftRightBorder, 0, 0, 0);

            RightPanelZone.VerticalOptions = LayoutOptions.Fill;

            // In drag-and-drop mode a touch-transparency view covers rows 0–2 of the first two
            // columns.
            if (IsDragAndFromByCaption())
            {
                var transpView = new RightSideForms.MiddlePanelTouchTransparencyView(OwnerAppWindow);

                _Grid.GridAdd(transpView, 0, 0);
                Grid.SetRowSpan(transpView, 3);
                Grid.SetColumnSpan(transpView, 2);
            }

            // Runs with the default visible value, so the initial grid gets the third column and
            // the right panel at column 2, rows 1–2.
            UpdateForRightPanels();

            _Grid.SizeChanged += _Grid_SizeChanged;
        }

        private void _Grid_SizeChanged(object sender, EventArgs e)
        {
            ApplyPortretPhoneStyle();

        }

        private void ApplyPortretPhoneStyle()
        {
            // Acts only when the phone-indicator mode differs from the stored flag, then flips the
            // flag to match.
            if (_PortretPhoneStyle != UIC.OSD.ChannelInfo.UICChannelInfoModel.IsPhoneIndicatorMode(OwnerAppWindow))
            {
                _PortretPhoneStyle = !_PortretPhoneStyle;

                if (_PortretPhoneStyle)
                {
                    // Adds row 4 at auto height for portrait layout and moves any indicators into
                    // it, centered.
                    _Grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });

                    if (bNeedIndicatorsInOsd)
                    {
                        Grid.SetRow(IndicatorsZone2, BOTTOM_RIGHT_PABEL_ROW);
                        IndicatorsZone2.HorizontalOptions = LayoutOptions.Center;
                    }
                }
                else
                {
                    // Row 4 is shared with UpdateForRightPanels, which may have removed it already;
                    // it stays while the right panel is placed in it.
                    if (_Grid.RowDefinitions.Count > BOTTOM_RIGHT_PABEL_ROW + (RightPanelZone.Parent != null && !_bRightPanelVisible ? 1 : 0))
                        _Grid.RowDefinitions.RemoveAt(BOTTOM_RIGHT_PABEL_ROW);
                    // Back in landscape, indicators return to row 0, aligned right.
                    if (bNeedIndicatorsInOsd)
                    {
                        Grid.SetRow(IndicatorsZone2, 0);
                        IndicatorsZone2.HorizontalOptions = LayoutOptions.End;
                    }
                }

            }
        }

        /// <summary>
        /// Recomputes spans and right-panel placement from _bRightPanelVisible. For example, with
        /// the panel visible the caption spans columns 1–2 and the timeshift zone spans 3 columns;
        /// when it is hidden these become 1 and 2.
        /// </summary>
        private void UpdateForRightPanels()
        {
            Grid.SetColumnSpan(TopCaptionCaptionLabel, _bRightPanelVisible ? 2 : 1);
            if (bNeedIndicatorsInOsd)
            {
                Grid.SetColumnSpan(IndicatorsZone2, _bRightPanelVisible ? 3 : 2);
            }

            Grid.SetColumnSpan(TimeshiftPanelZone, _bRightPanelVisible ? 3 : 2);

            if (_bRightPanelVisible)  // Enable RightSideSelector
            {
                // When the panel moves back from the bottom row, that row is dropped as well,
                // provided more than four rows exist.
                if (RightPanelZone.Parent != null)
                {
                    _Grid.Children.Remove(RightPanelZone);
                    if (_Grid.RowDefinitions.Count > BOTTOM_RIGHT_PABEL_ROW)
                    {
                        _Grid.RowDefinitions.RemoveAt(BOTTOM_RIGHT_PABEL_ROW);
                    }
                }
                //Add column & panel
                _Grid.ColumnDefinitions.Add(_RightColumnCopy);
                // The panel sits at column 2, rows 1–2, beside the EPG zones.
                _Grid.GridAdd(RightPanelZone, 2, 1);

                Grid.SetRowSpan(RightPanelZone, 2);
                Grid.SetColumnSpan(RightPanelZone, 1);
            }
            else
            {
                if (RightPanelZone.Parent != null)
                {
                    _Grid.Children.Remove(RightPanelZone);
                }

                // Removing the third column by reference leaves only the auto and star columns.
                _Grid.ColumnDefinitions.Remove(_RightColumnCopy);

                if(bNeedRightPanelInButtonIfNoSpaceInRight)
                {
                    // Adds row 4 only when it is missing; if the portrait style already added it,
                    // it is reused.
                    if (_Grid.RowDefinitions.Count <= BOTTOM_RIGHT_PABEL_ROW)
                    {
                        _Grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    }

                    // The panel takes row 4 across both remaining columns.
                    _Grid.GridAdd(RightPanelZone, 0, BOTTOM_RIGHT_PABEL_ROW);

                    Grid.SetColumnSpan(RightPanelZone, 2);
                }
            }
        }

        public bool bRightPanelVisible
        {
            get {
                return _bRightPanelVisible;
            }

            set {
                // Re-layout happens only when the value actually changes.
                if (_bRightPanelVisible != value)
                {
                    _bRightPanelVisible = value;

                    UpdateForRightPanels();
                }
            }
        }

        private ColumnDefinition _RightColumnCopy;
    }
}
