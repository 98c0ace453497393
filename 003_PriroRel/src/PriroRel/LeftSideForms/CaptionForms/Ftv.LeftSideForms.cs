/*
 * Builds the horizontal toolbar shown in the left side's caption, plus a keypad hint for
 * remote-control digit input. LeftSideCaptionForms picks a toolbar layout by right-side mode, puts
 * its buttons either into the window's app header or into its own stack, and acts as that layout's
 * owner for width, visibility, back-press and destroy callbacks. FakeTopButtonForFixHeight is a
 * zero-width button sized to the toolbar button height. RcNumberToolTipPanel lays out digit keys
 * with their letters in a grid above a hint label and hands the finished frame out once.
 */
using PriroRel.FtvAppWindows;
using ProgSharedRes;
using System;
using System.Text;

namespace PriroRel.LeftSideForms.CaptionForms
{
    using PriroRel.MyViews;
    using UIC;
    using UIC.AppWindows;
    using UIC.Layouts;
    using UIC.PlatformDepended.API;
    using UIC.RightSide;
    using UIC.RightSide.Scheduler;
    using UIC.RightSide.UicEpg;
    using UIC.RightSide.UicVOD;
    using UIC.UIElementModels;
    using Xamarin.Forms;

    /// <summary>
    /// Zero width with a negative left margin equal to the button spacing, so it gives a row button
    /// height without taking horizontal room.
    /// </summary>
    internal class FakeTopButtonForFixHeight : PriroRel.MyViews.ImageButtonView
    {
        public FakeTopButtonForFixHeight(UIC.UIElementModels.TopButtons.TopButtonsParams p)
            : base(false)
        {
            OnUpdateSizes(p);
        }
        /// <summary>
        /// Call again after the button params change so height and margin follow the new scale; top
        /// and bottom margin and padding are kept as they are.
        /// </summary>
        public void OnUpdateSizes(UIC.UIElementModels.TopButtons.TopButtonsParams p)
        {
            AfterScale2();
            WidthRequest = 0;
            HeightRequest = p._LocalToolBarButtonSize;
            Margin = new Thickness(-p._LocalToolBarButtonDiv, Margin.Top, 0, Margin.Bottom);
            Padding = new Thickness(0, Padding.Top, 0, Padding.Bottom);
        }
    }

    class LeftSideCaptionForms : UIC.Layouts.ToolBarLayoutBase.IButtonsAndSearchLayoutOwner
    {
        #region public
        public UIC.Layouts.ToolBarLayoutBase Layout { get { return _LeftSideCaptionLayout; } }
        public StackLayout MainLayout { get { return _MainLayout; } }
        #endregion

        #region private
        private Xamarin.Forms.StackLayout _MainLayout;
        private UIC.Layouts.ToolBarLayoutBase _LeftSideCaptionLayout;
        #endregion

        #region ctor
        /// <summary>
        /// When tryToAppHeader is set and the app header supplies a group, the buttons go there and
        /// the caption is treated as fullscreen, so GetWidth uses the screen width; the
        /// caption-grid modes also get an overlay group on the main layout. Otherwise a fresh group
        /// on mainLayout is used.
        /// </summary>
        public LeftSideCaptionForms(Xamarin.Forms.StackLayout mainLayout, UIC.AppWindows.AppWindow wnd, bool fullscreen, bool tryToAppHeader, ERightSideMode mode)
        {
            OwnerAppWindow = wnd;
            _MainLayout = mainLayout;
            _bFullscreen = fullscreen;
            UIC.UIElementModels.IGroup groupOverlayed = null;
            if (tryToAppHeader)
            {
                _ButtonGroup = wnd.AppWindowHeaderApi.GetGroupForButtons();
                if (_ButtonGroup != null)
                {
                    _bFullscreen = fullscreen = true;
                    if (mode == ERightSideMode.CaptionBigLeft || mode == ERightSideMode.CaptionNormalLeft)
                        groupOverlayed = new UIElements.MyStackLayoutGroup(_MainLayout);
                }
            }
            if (_ButtonGroup == null)
            {
                _ButtonGroup = new UIElements.MyStackLayoutGroup(_MainLayout);
                // Cleared so no earlier children of the main layout remain among the buttons.
                _ButtonGroup.ClearChilds();
            }
            // Both caption-grid modes share one layout and are the only ones given the overlay
            // group; any mode not listed gets the generic caption layout.
            switch (mode)
            {
                case ERightSideMode.CaptionBigLeft:
                case ERightSideMode.CaptionNormalLeft:
                    _LeftSideCaptionLayout = new EpgGridButtonsAndSearchLayout(this, _ButtonGroup, groupOverlayed, wnd);
                    break;
                case ERightSideMode.EpgList:
                    _LeftSideCaptionLayout = new EpgListButtonsAndSearchLayout(this, _ButtonGroup, wnd);
                    break;
                case ERightSideMode.Vod:
                    _LeftSideCaptionLayout = new VodLeftSideCaptionLayout(this, _ButtonGroup, wnd);
                    break;
                case ERightSideMode.Scheduler:
                    _LeftSideCaptionLayout = new SchedulerToolbarLayout(this, _ButtonGroup, wnd);
                    break;
                default:
                    _LeftSideCaptionLayout = new LeftSideCaptionLayout(this, _ButtonGroup, wnd);
                    break;
            }
            _MainLayout.Orientation = StackOrientation.Horizontal;
            _MainLayout.VerticalOptions = LayoutOptions.Center;
            _MainLayout.Spacing = _LeftSideCaptionLayout.ButtonBaseParams._LocalToolBarButtonDiv;
            // The border goes on the right in right-menu mode and on the left otherwise; GetWidth
            // subtracts it.
            _MainLayout.Padding = Options.RightMenuMode ? new Thickness(0, 0, Dimentions.LeftRightBorder, 0) : new Thickness(Dimentions.LeftRightBorder, 0, 0, 0);
            _LeftSideCaptionLayout.SetVisible(true);
            // Width changes are passed on to the layout's UpdateWidthOrMode.
            _MainLayout.SetDelayedSizeChangedIfNeed(_LeftSideCaptionLayout.UpdateWidthOrMode);
        }

        #endregion

        #region over UIC.Layouts.ToolBarLayoutBase.IButtonsAndSearchLayoutOwner

        /// <summary>
        /// Called by the toolbar layout when it is destroyed; it empties the button group and the
        /// main layout.
        /// </summary>
        public void FromToolBarLayoutBaseOnDestroy()
        {
            OwnerAppWindow.AppWindowHeaderApi.GetGroupForButtons();
            if (_ButtonGroup != null)
                _ButtonGroup.ClearChilds();

            _MainLayout.Children.Clear();
        }

        public double GetWidth(out double horizontalPadding)
        {
            // Only one of Left and Right is ever non-zero here, so this sum gives the border
            // width on either side.
            horizontalPadding = _MainLayout.Padding.Left + _MainLayout.Padding.Right;
            // Example: fullscreen on a 1280 dip screen with a 16 border gives 1264; when not
            // fullscreen, the layout's current width is used instead.
            return (_bFullscreen ? OwnerAppWindow.DisplayState.ScreenWidthDip : _MainLayout.Width) - horizontalPadding;
        }
        public void SetVisible(bool visible)
        {
            _MainLayout.IsVisible = visible;
        }
        /// <summary>
        /// Consumes the back press only to leave search mode, switching the search view to EPG
        /// programs; otherwise returns false so the caller handles it.
        /// </summary>
        public bool OnBackPressed()
        {
            if (_LeftSideCaptionLayout.SearchTextPanelController != null && _LeftSideCaptionLayout.SearchTextPanelController.IsSearchMode)
            {
                _LeftSideCaptionLayout.SearchTextPanelController.SwitchSearchModeView(UIC.ChannelList.Search.SearchState.ESearchMode.EpgPrograms);
                return true;
            }
            return false;
        }
        #endregion

        #region private

        private bool _bFullscreen;
        private AppWindow OwnerAppWindow;

        
        private UIC.UIElementModels.IGroup _ButtonGroup;

        #endregion

        #region paulic addad
        /// <summary>
        /// Requires a layout with a search controller; switches it to RC mode.
        /// </summary>
        public void EnableSearchMode()
        {
            _LeftSideCaptionLayout.SearchTextPanelController.SwitchSearchModeView(UIC.ChannelList.Search.SearchState.ESearchMode.RC);
        }
        #endregion
    }

    /// <summary>
    /// Builds a keypad hint: a 4x3 grid of digit keys with their letters, followed by a localized
    /// label, in an OSD-styled frame aligned to the menu side.
    /// </summary>
    class RcNumberToolTipPanel
    {
        public ViewContainer Container;
        FrameworkConverter.FrameBorder _MainFrame = new FrameworkConverter.FrameBorder();
        PriroRel.MyViews.GradientStackLayout2 _MainParent = new PriroRel.MyViews.GradientStackLayout2(false, false);
        public View Create()
        {
            _MainFrame.BackgroundColor = MyColors.Transparent;
            _MainFrame.HorizontalOptions = global::UIC.Options.RightMenuMode ? LayoutOptions.End : LayoutOptions.Start;
            _MainFrame.Margin = new Thickness(0);


            _MainParent.HorizontalOptions = LayoutOptions.Fill;
            _MainParent.SetBackgroundType(global::PriroRel.MyViews.NativeGradientBackground.EBackgroundType.OSD, false);
            _MainParent.Padding = new Thickness(Dimentions.ButtonsDiv);



            Grid grid = new Grid();

            for (int i = 0; i < 4; i++)
            {
                // Rows are star-sized with Font_ExtraLarge as the weight; all four weights match,
                // so the rows split the height equally.
                grid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(Dimentions.Font_ExtraLarge, GridUnitType.Star)
                });
            }
            for (int i = 0; i < 3; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(Dimentions.TextBoxShortWidth, GridUnitType.Absolute)
                });
            }

            // Items 0 to 9 fill rows left to right, three per row, with keys 1 to 9 and then 0;
            // item 9 (key 0) lands in row 3, column 0.
            for (int item = 0; item < 10; item++)
            {
                int key = (item + 1) % 10;
                int column = item % 3;
                int row = item / 3;
                // Row 3 holds only key 0; shifting it one column places it in the middle, under
                // key 8 (item 9 gives 9 % 3 = 0, then 1).
                if (row == 3)
                    column++;

                FrameworkConverter.FrameBorder _frame = new FrameworkConverter.FrameBorder()
                {
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    BackgroundColor = MyColors.Transparent,
                    HorizontalOptions = LayoutOptions.FillAndExpand,

                };
                _frame.SetCornerRadius(3);
                _frame.BackgroundColor = MyColors.ButtonBackColor;

                var mainLayout = new StackLayout();
                mainLayout.Margin = new Thickness(Dimentions.ButtonsDiv / 2);
                mainLayout.Padding = new Thickness(Dimentions.LeftRightBorder);


                mainLayout.Orientation = StackOrientation.Horizontal;
                mainLayout.HorizontalOptions = LayoutOptions.Center;
                CaptionLabel lbl = new CaptionLabel()
                {
                    Text = "" + key
                };
                mainLayout.Children.Add(lbl);

                DescriptionLabel lblChars = new DescriptionLabel();

                lblChars.TextColor = MyColors.MainColor;
                lblChars.VerticalOptions = LayoutOptions.End;
                // Letters are looked up by the digit's key code, Digit0 plus the key.
                var str = global::UIC.ChannelList.Search.RcNumberTextBoxHelper.g_DigitKeyLetters[(UIC.Actions.MyKeycode)(KeyCodesForSers.Digit0 + key)];
                // For key 0, the first character is dropped and spaces become underscores.
                if (row == 3)
                    str = str.Substring(1).Replace(' ', '_');
                lblChars.Text = str;

                mainLayout.Children.Add(lblChars);
                _frame.Content = mainLayout;
                FrameworkConverter.GridAdd(grid, _frame, column, row);
            }
            _MainParent.Add(grid);


            var lblLong0 = new DescriptionLabel();
            lblLong0.Text = CPC.Loc.g.GetString("Long 0 for switch");
            _MainParent.Add(lblLong0);

            _MainFrame.Content = _MainParent.Root2;
            return _MainFrame;
        }




        /// <summary>
        /// Hands the frame to the caller and clears the panel's own reference, so a second call
        /// returns null.
        /// </summary>
        public View PopLastView()
        {
            var parent = _MainFrame;
            _MainFrame = null;
            return parent;
        }
    }

}
