/*
 * Builds an optional grid of window header buttons for a window, made of an optional star-sized
 * touch area plus the buttons created by WindowButtonsHelper, and keeps it in step with app-header
 * visibility and font-size changes. The grid is created only when the customization asks for these
 * buttons and either the window has no usable app header or the caller asks for app-header
 * buttons; otherwise _WindowHeaderButtons stays null. The handlers subscribed in the constructor
 * are removed in OnDestroy.
 */
using System.Collections.Generic;

namespace PriroRel.FtvAppWindows.FtvTopMainMenu
{
    using PriroRel.MyViews;
    using PriroRel.UIElements;
    using UIC;
    using UIC.AppWindows;
    using UIC.Layouts;
    using UIC.PlatformDepended;
    using UIC.UIElementModels;
    using UIC.UIElementModels.TopButtons;
    using Xamarin.Forms;

    public class WindowHeaderButtons
    {
        #region public
        /// <summary>
        /// Null when the constructor's condition fails, so callers must check it before use.
        /// </summary>
        public Grid _WindowHeaderButtons;
        public WindowHeaderButtons(bool expand, bool needPadding, AppWindow wnd, bool isAppHeader = false)
        {
            OwnerAppWindow = wnd;
            bool bIsAppHeaderButtons = false;
            if ((CPC.Customization.GlobalUI.bNeedMinFullscreenAndCloseButtons || bIsAppHeaderButtons) && (!wnd.AppWindowHeaderApi.IsPossible() || isAppHeader))
            {
                _WindowHeaderButtons = new DefaultFrameworkGrid("wndbuttons");

                if (needPadding)
                    _WindowHeaderButtons.Padding = new Thickness(Dimentions.LeftRightBorder);

                _WindowHeaderButtons.ColumnSpacing = Dimentions.ToolBarButtonDiv_Small;

                var myWinButtons = new MyGridGroupHor(_WindowHeaderButtons);
                // With expand, a star-sized WindowMoveTouchReceiverView takes the free width ahead
                // of the buttons.
                if (expand)
                {
                    myWinButtons.AddStarChild(new WindowMoveTouchReceiverView(wnd));
                }
                _TopButtonsParams = new TopButtonsParams(wnd);
                new WindowButtonsHelper().Create(_AllButtons, myWinButtons, _TopButtonsParams, isAppHeader ? WindowButtonsHelper.EOwner.AppWindowHeader : WindowButtonsHelper.EOwner.WindowHeader);
                // Visibility is the inverse of the app-header flag, so the grid hides while the
                // app header is shown.
                _WindowHeaderButtons.IsVisible = !AppMainWindowManager._m.bVisibleAppHeader;
                AppMainWindowManager._m.OnVisibleAppHeaderChanged += OnVisibleAppHeaderChanged;
                UIC.Dimentions.OnUpdateFontSize += OnUpdateFontSize;
            }
        }

        /// <summary>
        /// On font-size changes the shared button params are recomputed first, then each button
        /// rescales from them.
        /// </summary>
        void OnUpdateFontSize()
        {
            _TopButtonsParams.Set();
            foreach (TopButtonBase v in _AllButtons)
                v.ITopPanelItem_UpdateAfterScale();
        }

        /// <summary>
        /// Removes both handlers only when the customization flag is set.
        /// </summary>
        public void OnDestroy()
        {
            if (CPC.Customization.GlobalUI.bNeedMinFullscreenAndCloseButtons)
            {
                UIC.Dimentions.OnUpdateFontSize -= OnUpdateFontSize;
                AppMainWindowManager._m.OnVisibleAppHeaderChanged -= OnVisibleAppHeaderChanged;
            }

        }
        #endregion
        #region private
        AppWindow OwnerAppWindow;
        TopButtonsParams _TopButtonsParams;
        List<ITopPanelItem> _AllButtons = new List<ITopPanelItem>();
        void OnVisibleAppHeaderChanged(bool vis)
        {
            _WindowHeaderButtons.IsVisible = !vis;
        }
        #endregion
    }


}
