/*
 * Shows context menus as in-app popups. InitContextMenu ignores the opening callback it receives,
 * and OnMainFormInit does nothing. ShowContextMenu first closes every open popup and then shows a
 * PopupMyContextMenu at the given point.
 */
using UIC.AppWindows;
using BaseEngine;
using PriroRel.PopupDialogs;
using UIC.PlatformDepended;
using UIC.MenuModels;
using UIC.DialogPanels;
using UIC.LeftSide;
using CPC.Engines;
using PriroRel.FtvAppWindows;
using UIC.ChannelList;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using Xamarin.Forms;

namespace PriroRel.PlatformDependedCode
{
    class MyMenuPopupImplementation : IMenus
    {

        public bool IsSomeSubMenusOpened()
        {
            return PopupDialogsManager.IsAnyPopupMenu(null);
        }

        public override void InitContextMenu(object v, ContextMenuOpeningHandler onOpening)
        {
        }

        public override void ShowContextMenu(UicMenuItemList uicMenuList, AppWindow wnd, GraphID id, object oview, ChannelListModel modelOrNull, double x, double y)
        {
            PopupDialogsManager.CloseAll();
            // With a channel list model the given point is replaced: y becomes 50, and x becomes
            // 50 in right-menu mode or the left side's width otherwise.
            if (modelOrNull!=null) {
                y = 50;
                if (UIC.Options.RightMenuMode) { x = 50; }
                else { x = ((wnd.LeftSideManager as PriroRel.LeftSideForms.LeftSideManagerForms).Width);} }

            var bottomLimit = 0.0;
            View v = oview as View;
            // Only top menu bar items get a bottom limit, equal to their height; other views pass
            // 0.
            if (oview is MyTopMenuBarItem) { bottomLimit = v.Height; }
            PopupMyContextMenu menuPopup = new PopupMyContextMenu(wnd, oview as MyTopMenuBarItem, bottomLimit);
            menuPopup.Show(uicMenuList, x, y, v);
        }

        public override void OnMainFormInit()
        {
        }


    }

}
