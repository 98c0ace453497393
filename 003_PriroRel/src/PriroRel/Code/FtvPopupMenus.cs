/*
 * Attaches context menus to views through Menus.InitContextMenu. Each menu gets an opening
 * callback that builds a fresh UicMenuItemList when the menu is about to open, so its content
 * reflects the window state at that moment. Separate setters cover the guide, the video, the
 * channel list and VOD views, and ResetVideoContextMenu passes a null callback instead.
 * GetImageIDForMenuItem maps a menu item to the image ID string used for its icon.
 */
using BaseEngine;
using CPC;
using CPC.Customization;
using CPC.Engines;
using PriroRel.MyViews;
using PriroRel.PopupDialogs;
using System;
using UIC;
using UIC.AppWindows;
using UIC.ChannelList;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.MenuModels.PopupContextMenus;
using UIC.PlatformDepended.API;
using static UIC.PlatformDepended.IMenus;
using UIC.RightSide;
using UIC.RightSide.UicVOD;
using Xamarin.Forms;

namespace PriroRel.Code
{
    class FtvPopupMenus
    {
        public static bool IsPossible = true;

        /// <summary>
        /// Lets a view supply its current node to the channel-list menu at the moment the menu
        /// opens.
        /// </summary>
        public interface IChannelListContextMenuOwner
        {
            ChList.Node IChannelListContextMenuOwner_GetCurrentNode();
        }



        public static void SetGuideContextMenu(object v, bool isGrid, ChList.Node currentNode, UIC.AppWindows.AppWindow wnd)
        {
            Menus.InitContextMenu(v, () =>
            {
                int itemsCount;
                // isGrid picks the grid or list guide menu mode. The result carries currentNode as
                // it was when this setter ran, not when the menu opens.
                var list = UIC.MenuModels.MenuModelsFactory.CreateMenus3(wnd, isGrid ? EMenuMode.Guide_Context_Grid : EMenuMode.Guide_Context_List, new DlgPanelInitParams(), out itemsCount);

                return new UicMenuItemListResult(list, currentNode);
            });
        }
        public static void ResetVideoContextMenu(object v)
        {
            Menus.InitContextMenu(v, null);
        }

		public static void SetVideoContextMenu(object v, GraphID graphID, AppWindow wnd)
		{
			// On Uwp the menu is attached only while the right side shows a TV or radio channel
			// list; other platforms always attach it.
			if (GlobalCPC.CpcPlatform != ECpcPlatform.Uwp || wnd.RightSideManager.RightSideMode == ERightSideMode.ChannelList || wnd.RightSideManager.RightSideMode == ERightSideMode.ChannelListRadio)
			{
				Menus.InitContextMenu(v, () =>
				{
					// While the left side shows the TV guide the callback returns null instead of
					// a menu list.
					if (wnd.LeftSideManager.LeftSideMode == ELeftSideMode.Tvguide)
					{
						return null;
					}
					// The right-side mode is checked again at opening because it can change after
					// the menu was attached; the callback then also returns null.
					if (GlobalCPC.CpcPlatform == ECpcPlatform.Uwp && wnd.RightSideManager.RightSideMode != ERightSideMode.ChannelList && wnd.RightSideManager.RightSideMode != ERightSideMode.ChannelListRadio) 
					{
						return null;
					}

					var curGraph = Main.GetCurrentGraph();
					bool isSubMenu = false;
					// A graph that is neither flagged current nor equal to the current graph's ID
					// gets the CreatePip menu; otherwise, and also when there is no current graph,
					// CreateMain is used.
					if (!graphID.IsCurrent && curGraph != null && !curGraph.ID.Equals(graphID))
					{
						isSubMenu = true;
					}
					var item = new DlgPanelInitParams();
					
					item.GraphID=(graphID);
					UicMenuItemList list = isSubMenu ? ProgDvbVideoContextMenu.CreatePip(wnd, graphID) : ProgDvbVideoContextMenu.CreateMain(wnd, graphID);
					return new UicMenuItemListResult(list) { GraphID = graphID };
				});
			}
		}

		public static void SetChannelListContextMenu(object v, IChannelListContextMenuOwner owner, AppWindow wnd)
        {
            Menus.InitContextMenu(v, () =>
            {
                // The owner is asked for its node each time the menu opens, so the menu follows
                // the current selection.
                ChList.Node node = owner.IChannelListContextMenuOwner_GetCurrentNode();
                return new UicMenuItemListResult(new UIC.MenuModels.PopupContextMenus.ChannelContextMenu(false).Create(wnd, node), node);
            });
        }


        public static void SetVodContextMenu(object v, VodMenu.IVodContextMenuOwner VodContextMenuOwner, AppWindow wnd)
        {
            Menus.InitContextMenu(v, () =>
            {
                VOD.VodNode item = VodContextMenuOwner.IVodContextMenuOwner_GetCurrentItem();
                UicMenuItemList menuList = new UicMenuItemList(wnd);
                VodMenu.Create(menuList, true, VodContextMenuOwner, VodMenu.EMenuType.RightMenu, item);
                // The VOD menu and the VOD item menu below build the same RightMenu list; only
                // this one passes an explicit null as the result's second argument.
                return new UicMenuItemListResult(menuList, null);
            });
        }

        public static void SetVodItemContextMenu(object v, VodMenu.IVodContextMenuOwner VodContextMenuOwner, AppWindow wnd)
        {
            Menus.InitContextMenu(v, () =>
            {
                VOD.VodNode item = VodContextMenuOwner.IVodContextMenuOwner_GetCurrentItem();
                UicMenuItemList menuList = new UicMenuItemList(wnd);
                VodMenu.Create(menuList, true, VodContextMenuOwner, VodMenu.EMenuType.RightMenu, item);
                return new UicMenuItemListResult(menuList);
            });
        }

        /// <summary>
        /// A checkable item gets a checked or unchecked box image whatever its MenuLogos value.
        /// Other items map four logo kinds to image IDs and any other kind to null.
        /// </summary>
        public static string GetImageIDForMenuItem(UicMenuItem sr)
        {
            if (sr.IsCheckable)
            {
                if (!sr.Checked)
                {
                    return "view_check_unchecked_enabled";
                }
                else
                {
                    return "view_check_checked_enabled";
                }
            }
            switch (sr.MenuLogos)
            {
                case UicMenuItem.EMenuLogos.Record:
                    return "toolbar_record";
                case UicMenuItem.EMenuLogos.BulletIcon:
                    return "radio_button";
                case UicMenuItem.EMenuLogos.ListTV:
                    return "list_tv";
                case UicMenuItem.EMenuLogos.ListRadio:
                    return "list_radio";
            }
            return null;
        }
    }
}
