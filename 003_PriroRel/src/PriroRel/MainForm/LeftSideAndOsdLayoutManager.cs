/*
 * Arranges the background, OSD panel, resize divider and menu panel in one grid, and sizes them
 * for the current panels-layout mode. UpdatePanelSizes first calls UpdateLayout, which rebuilds
 * rows and columns only when the mode or the right-menu option has changed. It then sizes the menu
 * from the stored menu fraction and writes the OSD and menu safe-area paddings into
 * FTVDisplayState. After that it tells the left-side manager and the OSD to apply them. Panel
 * views and the radio buttons panel are read from the PanelsLayout object given to the
 * constructor, so both classes share that state.
 */
using CPC.Customization;
using NoPCL;
using PriroRel.Code;
using PriroRel.LeftSideForms;
using PriroRel.MyViews;
using System;
using System.Collections.Generic;
using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.MainForm
{


    class LeftSideAndOsdLayoutManager
    {

        Grid _Grid = new DefaultFrameworkGrid("LeftSideAndOsdLayoutManager.Grid");
        /// <summary>
        /// The background is added to the grid first, so it sits beneath the other children; its
        /// row and column spans are set for each mode in UpdateLayout.
        /// </summary>
        NativeGradientBackground _Background = new NativeGradientBackground();

        /// <summary>
        /// Optional extra frame; when present, UpdateLayout places it next to the OSD or menu.
        /// </summary>
        Xamarin.Forms.View _RightChListDescriptionFrame = null;


        /// <summary>
        /// These read through PanelsLayout on every access, so they only work once the constructor
        /// has stored it.
        /// </summary>
        View MenuPanel => PanelsLayout._LeftPanel.Root2;
        View OsdPanel => PanelsLayout._OsdParentPanel.Root2;
        View DivPanel => PanelsLayout._ResizeDivFrame;

        PanelsLayoutManagerForms PanelsLayout;


        public LeftSideAndOsdLayoutManager(PanelsLayoutManagerForms p)
        {
            this.PanelsLayout = p;

            _Background.VerticalOptions = LayoutOptions.FillAndExpand;
            // All four start in cell 0,0, and UpdateLayout moves them later. In OSDOnly they share
            // one cell, and the order added here decides stacking: menu on top, background at the
            // bottom.
            _Grid.GridAdd(_Background,0, 0);
            _Grid.GridAdd(OsdPanel,0,0);
            _Grid.GridAdd(DivPanel, 0, 0);
            _Grid.GridAdd(MenuPanel, 0,0);

            // Subscribes only if the OSD exists at construction; a later OSD gets no handler from
            // here.
            if(OwnerAppWindow.OSD != null) OwnerAppWindow.OSD.OnChangeMode += OSD_OnChangeMode;
        }

        public Layout LeftMenuAndOsdLayout { get { return _Grid; } }


        /// <summary>
        /// None together with the width of -1 makes the first UpdateLayout rebuild and the first
        /// UpdatePanelSizes recompute sizes, since no real mode or fraction matches them.
        /// </summary>
        PanelsLayoutManager.EPLMMode _LastMode = PanelsLayoutManager.EPLMMode.None;
        bool _bLastRightMenuMode = false;

        float _LastWidthF = -1;
        /// <summary>
        /// The frame is left out of the grid in ChListAndOSD mode. Otherwise it goes in column 0
        /// when the menu is on the right and column 2 when it is on the left, the side the OSD
        /// takes in the horizontal layout.
        /// </summary>
        public void AddRightChListDescriptionFrame(Xamarin.Forms.View v)
        {
            _RightChListDescriptionFrame = v;

            if (_LastMode != UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndOSD)
            {
                _Grid.GridAdd(v, _bLastRightMenuMode ? 0 : 2, 0);
            }

        }
        public void RemoveRightChListDescriptionFrame(Xamarin.Forms.View v)
        {
            _RightChListDescriptionFrame = null;

            _Grid.Children.Remove(v);
        }

        public void SetBackgroundType(NativeGradientBackground.EBackgroundType type, bool force)
        {
            _Background.SetBackgroundType(type, force);
        }


        public void UpdateLayout(PanelsLayoutManager.EPLMMode mode)
        {
            // Repeated calls with the same mode and right-menu option do nothing, so
            // UpdatePanelSizes can call this every time.
            if (_LastMode == mode && _bLastRightMenuMode == UIC.Options.RightMenuMode) return;
            _bLastRightMenuMode = UIC.Options.RightMenuMode;



            _LastMode = mode;
            // Resetting the cached fraction makes the next width check in UpdatePanelSizes
            // recompute sizes for the new arrangement.
            _LastWidthF = -1;

            _Grid.ColumnDefinitions.Clear();
            _Grid.RowDefinitions.Clear();

            // -1 clears earlier size requests so the new rows or columns decide sizes until
            // UpdatePanelSizes sets them again.
            MenuPanel.HeightRequest = -1;
            MenuPanel.WidthRequest = -1;

            OsdPanel.HeightRequest = -1;
            OsdPanel.WidthRequest = -1;

            // The radio buttons panel is dropped on every rebuild and recreated below only for
            // RadioFull with bottom buttons.
            if (_ButtonsPanelForRadio != null) 
            {
                

                _Grid.Children.Remove(_ButtonsPanelForRadio.RootLayout);
                _ButtonsPanelForRadio = null;
            }

            switch (mode)
            {

                case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndOSD:
                case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndRadioInfo:
                case UIC.AppWindows.PanelsLayoutManager.EPLMMode.RadioFull:

                    // Vertical stack: OSD in row 0, divider in row 1, menu in row 2. In RadioFull
                    // the OSD row is Auto and the menu row takes the rest; otherwise the OSD fills
                    // and the menu row follows the menu's HeightRequest.
                    _Grid.RowDefinitions.Add(new RowDefinition() { Height = mode == UIC.AppWindows.PanelsLayoutManager.EPLMMode.RadioFull ? GridLength.Auto : GridLength.Star });
                    _Grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    _Grid.RowDefinitions.Add(new RowDefinition() { Height = mode == UIC.AppWindows.PanelsLayoutManager.EPLMMode.RadioFull ? GridLength.Star : GridLength.Auto });

                    Grid.SetColumn(OsdPanel, 0);
                    Grid.SetRow(OsdPanel, 0);

                    Grid.SetColumn(this.DivPanel, 0);
                    Grid.SetRow(DivPanel, 1);

                    Grid.SetColumn(MenuPanel, 0);
                    Grid.SetRow(MenuPanel, 2);

                    if (_RightChListDescriptionFrame != null)
                    {
                        Grid.SetColumn(_RightChListDescriptionFrame, 1);
                        Grid.SetRow(_RightChListDescriptionFrame, 3);
                    }

                    Grid.SetColumnSpan(_Background, 1);
                    // The background covers the first three rows only, not the optional fourth
                    // buttons row added below.
                    Grid.SetRowSpan(_Background, 3);

                    if (GlobalUI.bOsdButtonsInBottom && mode == UIC.AppWindows.PanelsLayoutManager.EPLMMode.RadioFull)
                    {
                        // The extra Auto row 3 holds the radio buttons panel below the menu.
                        _Grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                        _ButtonsPanelForRadio = new ButtonsPanelForRadio(OwnerAppWindow, false, true);
                        _Grid.GridAdd(_ButtonsPanelForRadio.RootLayout, 0, 3);
                    }

                    break;
                case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndFullScreenOSD:

                    // Horizontal layout: the Star column holds the OSD, the divider sits in the
                    // middle Auto column, and the menu column is Auto. With the right-menu option
                    // the OSD takes column 0 and the menu column 2; otherwise the two swap.
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = _bLastRightMenuMode ? GridLength.Star : GridLength.Auto });
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = _bLastRightMenuMode ? GridLength.Auto : GridLength.Star });

                    Grid.SetColumn(OsdPanel, _bLastRightMenuMode ? 0 : 2);
                    Grid.SetRow(OsdPanel, 0);

                    Grid.SetColumn(this.DivPanel, 1);
                    Grid.SetRow(DivPanel, 0);

                    Grid.SetColumn(MenuPanel, _bLastRightMenuMode ? 2 : 0);
                    Grid.SetRow(MenuPanel, 0);

                    if (_RightChListDescriptionFrame != null)
                    {
                        Grid.SetColumn(_RightChListDescriptionFrame, _bLastRightMenuMode ? 0 : 2);
                        Grid.SetRow(_RightChListDescriptionFrame, 0);
                    }

                    Grid.SetColumnSpan(_Background, 3);
                    Grid.SetRowSpan(_Background, 1);

                    break;
                case UIC.AppWindows.PanelsLayoutManager.EPLMMode.OSDOnly:

                    // OSDOnly uses one cell for everything, with the menu's size requests already
                    // cleared above.
                    _Grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                    _Grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });


                    Grid.SetColumn(MenuPanel, 0);
                    Grid.SetRow(MenuPanel, 0);

                    Grid.SetColumn(this.DivPanel, 0);
                    Grid.SetRow(DivPanel, 0);

                    Grid.SetColumn(OsdPanel, 0);
                    Grid.SetRow(OsdPanel, 0);

                    Grid.SetColumnSpan(_Background, 1);
                    Grid.SetRowSpan(_Background, 1);

                    break;
            }

        }

        /// <summary>
        /// Stored on PanelsLayout rather than here, so the panel is shared with that object.
        /// </summary>
        ButtonsPanelForRadio _ButtonsPanelForRadio { get { return PanelsLayout._ButtonsPanelForRadio; } set {  PanelsLayout._ButtonsPanelForRadio  = value; } } 

        /// <summary>
        /// Makes the video context menu be installed only once, on the first size change.
        /// </summary>
        bool _bInited = false;

        /// <summary>
        /// Stays -1 until OnRadioOnTopMinHeightChange supplies a minimum OSD height.
        /// </summary>
        double MinOsdPanelHeight = -1;

        public UIC.AppWindows.AppWindow OwnerAppWindow { get { return PanelsLayout == null ? null : PanelsLayout.OwnerAppWindow; } }
        private bool _LastResizeMode = false;

        /// <summary>
        /// Ignores None. Otherwise it applies the grid layout, recomputes sizes and paddings when
        /// needed, and always refreshes the divider and safe areas.
        /// </summary>
        public void UpdatePanelSizes(PanelsLayoutManager.EPLMMode mode, bool force, bool inResizeTime)
        {
            if (mode == PanelsLayoutManager.EPLMMode.None) return;


            UpdateLayout(mode);

            _LastResizeMode = inResizeTime;

            // f is the menu's share of the screen. For example, height 800 and f = 0.25 give a 200
            // dip menu in the vertical modes.
            float f = UIC.DisplayState.GetMenuWidth(OwnerAppWindow, PanelsLayout._MenuWithMode);


            // Sizes and paddings are rebuilt only when forced or when the fraction moved by more
            // than 0.0001; the steps after this block run every time.
            if (force || Math.Abs(_LastWidthF - f) > 0.0001f)
            {
                // While the user drags, 2 dip is taken from the menu size for the divider;
                // horizontally the divider is given twice that width.
                double divSize = inResizeTime ? 2 : 0;

                var h = OwnerAppWindow.DisplayState.ScreenHeightDip;

                var w = OwnerAppWindow.DisplayState.ScreenWidthDip;

                Thickness safe = FTVDisplayState.SafeAreaPadding;

                var request = UIC.PlatformDepended.API.MobileFullscreenMode.IsRequestSafeAreaPadding();
                // Without a safe-area request both paddings start at zero; the cases below may
                // then add the OS header and footer heights.
                if (!request)
                {
                    FTVDisplayState.OsdSafeAreaPadding = new Thickness(0);
                    FTVDisplayState.MenuSafeAreaPadding = new Thickness(0);
                }

                switch (mode)
                {

                    case UIC.AppWindows.PanelsLayoutManager.EPLMMode.RadioFull:


                        if (request)
                        {
                            // The OSD sits on top in RadioFull, so it takes the top inset and the
                            // menu the bottom inset.
                            FTVDisplayState.OsdSafeAreaPadding = new Thickness(safe.Left, safe.Top, safe.Right, 0);
                            FTVDisplayState.MenuSafeAreaPadding = new Thickness(safe.Left, 0, safe.Right, safe.Bottom);
                        }
                        else
                        {
                            FTVDisplayState.OsdSafeAreaPadding = new Thickness(0, FTVDisplayState.OsHeaderHeight, 0, 0);
                            FTVDisplayState.MenuSafeAreaPadding = new Thickness(0, 0, 0, FTVDisplayState.OsFooterHeight);
                        }





                        PanelsLayout._OsdParentPanel.IsVisible = true;


                        _OsdParentPanel_SizeChanged(null, null);
                        break;
                    case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndRadioInfo:
                        case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndOSD:


                        PanelsLayout._OsdParentPanel.IsVisible = true;

                        // An empty menu place gives the menu no height. Otherwise, for example, h
                        // = 800 and f = 0.25 give 200, or 198 while resizing.
                        var r = PanelsLayout._LeftPanelMenuPlace.Children.Count == 0 ? 0 : h*f;

                        MenuPanel.HeightRequest = r - divSize;
                        MenuPanel.WidthRequest = -1;

                        if (request)
                        {
                            // Uses whichever is larger, the OS header or footer height or the safe
                            // inset, on the outer edges.
                            FTVDisplayState.OsdSafeAreaPadding = new Thickness(safe.Left, Math.Max(FTVDisplayState.OsHeaderHeight, safe.Top), safe.Right, safe.Bottom);
                            FTVDisplayState.MenuSafeAreaPadding = new Thickness(safe.Left, 0, safe.Right, Math.Max(FTVDisplayState.OsFooterHeight, safe.Bottom));

                        }
                        else
                        {
                            FTVDisplayState.OsdSafeAreaPadding = new Thickness(0, FTVDisplayState.OsHeaderHeight, 0, 0);
                            FTVDisplayState.MenuSafeAreaPadding = new Thickness(0, 0, 0, FTVDisplayState.OsFooterHeight);

                        }


                        break;
                    case PanelsLayoutManager.EPLMMode.OSDOnly:

                        if (request)
                        {
                            FTVDisplayState.OsdSafeAreaPadding = safe;
                            FTVDisplayState.MenuSafeAreaPadding = safe;
                        }

                        // The OSD is shown only if the parent panel has content. Without a request
                        // both paddings stay at the zero set above.
                        OsdPanel.IsVisible = PanelsLayout._OsdParentPanel.Content != null;
                        break;
                    case UIC.AppWindows.PanelsLayoutManager.EPLMMode.ChListAndFullScreenOSD:

                        DivPanel.WidthRequest = divSize *2;
                        PanelsLayout._OsdParentPanel.IsVisible = true;




                        // True when the menu place is empty; then the menu width is zero and both
                        // panels keep all insets.
                        bool bMenuPlaceEmpty = PanelsLayout._LeftPanelMenuPlace.Children.Count == 0;
                        
                        // Uses the root layout width once it has been laid out, falling back to
                        // the screen width. For example, 1200 × 0.3 = 360, or 358 while resizing.
                        var wm = bMenuPlaceEmpty ? 0 : (PanelsLayout.MainRootLayout.Width <= 0 ? OwnerAppWindow.DisplayState.ScreenWidthDip : PanelsLayout.MainRootLayout.Width) * f;


                        MenuPanel.WidthRequest = wm - divSize;

                        if (bMenuPlaceEmpty)
                        {
                            if (request)
                            {
                                FTVDisplayState.MenuSafeAreaPadding = new Thickness(safe.Left, safe.Top, safe.Right, safe.Bottom);
                                FTVDisplayState.OsdSafeAreaPadding = new Thickness(safe.Left, safe.Top, safe.Right, safe.Bottom);
                            }
                        }
                        else
                        {
                            // The edges facing the divider get no inset; only the outer screen
                            // edges keep them.
                            if (UIC.Options.RightMenuMode)
                            {
                                if (request)
                                {
                                    FTVDisplayState.OsdSafeAreaPadding = new Thickness(safe.Left, safe.Top, 0, safe.Bottom);
                                    FTVDisplayState.MenuSafeAreaPadding = new Thickness(0, safe.Top, safe.Right, safe.Bottom);
                                }
                            }
                            else
                            {
                                if (request)
                                {
                                    FTVDisplayState.OsdSafeAreaPadding = new Thickness(0, safe.Top, safe.Right, safe.Bottom);
                                    FTVDisplayState.MenuSafeAreaPadding = new Thickness(safe.Left, safe.Top, 0, safe.Bottom);
                                }
                            }
                        }







                        break;
                }
            }

            // RadioFull and OSDOnly never cache the fraction, so in those modes each call
            // recomputes sizes.
            if (mode != PanelsLayoutManager.EPLMMode.RadioFull && mode != PanelsLayoutManager.EPLMMode.OSDOnly) _LastWidthF = f;

            // Divider state and safe-area application run on every call, even when the sizes above
            // were not touched.
            PanelsLayout.UpdateDivState2(PanelsLayout._OsdParentPanel.Root2);


            ((LeftSideManagerForms)OwnerAppWindow.LeftSideManager).ApplySafeArea();

            if (OwnerAppWindow.OSD != null) OwnerAppWindow.OSD.ApplySafeArea();
        }

        /// <summary>
        /// An OSD mode change may alter what the divider should show, so only its state is
        /// refreshed.
        /// </summary>
        void OSD_OnChangeMode(UIC.OSD.EOSDMode mode)
        {
            PanelsLayout.UpdateDivState2(PanelsLayout._OsdParentPanel.Root2);

        }


        /// <summary>
        /// UpdatePanelSizes also calls this directly in RadioFull with null arguments. The first
        /// call of either kind installs the video context menu on the OSD panel.
        /// </summary>
        internal void _OsdParentPanel_SizeChanged(object sender, EventArgs e)
        {
            if (!_bInited)
            {
                _bInited = true;
                
                PriroRel.Code.FtvPopupMenus.SetVideoContextMenu(OsdPanel, BaseEngine.GraphID.Current(),OwnerAppWindow);
            }


            if (PanelsLayout._PlmMode == PanelsLayoutManager.EPLMMode.RadioFull)
            {

                double h = OwnerAppWindow.DisplayState.ScreenHeightDip;

                if (MinOsdPanelHeight < 0 && !GlobalUI.bPossibleEqualizer)
                {
                    var min = h / 3;
                }
            }
            PanelsLayout.UpdateDivState2(PanelsLayout._OsdParentPanel.Root2);
        }

        /// <summary>
        /// Sets the OSD height request, which decides the Auto OSD row in RadioFull. UpdateLayout
        /// clears it back to -1 when the layout is rebuilt.
        /// </summary>
        public void OnRadioOnTopMinHeightChange(double h)
        {
            double frameH = OwnerAppWindow.DisplayState.ScreenHeightDip;

            MinOsdPanelHeight = h;
            OsdPanel.HeightRequest = h;
        }


    }
}
