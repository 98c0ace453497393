using System;
using CPC.Engines;
using CPC.Loc;
using EPG;
using EPG.Data;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;

namespace UIC.MenuModels
{
    /// <summary>
    /// Makes the menus of the guide: of the guide itself, and of a programme.
    /// </summary>
    public static class MenuModelsFactory
    {
        /// <summary>
        /// The menu of mode on p: the guide's (Guide_Context_List, Guide_Context_Grid) opens the
        /// guide and the channel's format on the left (over the page shown, which Back returns
        /// to); a programme's (EventsListContextMenu, the
        /// EpgEvent in p.TagForResultOrSecondParam) shows its description on the left and records
        /// it while it runs on the channel playing. With bWithCaption the first item names the
        /// menu. selectedIndex is the checked item, -1 for none.
        /// </summary>
        public static UicMenuItemList CreateMenus3(AppWindow wnd, EMenuMode mode, DlgPanelInitParams p, out int selectedIndex, bool bWithCaption = false)
        {
            selectedIndex = -1;
            var list = new UicMenuItemList(wnd);
            switch (mode)
            {
                case EMenuMode.Guide_Context_List:
                case EMenuMode.Guide_Context_Grid:
                    if (bWithCaption)
                        list.Add(g.GetString("Caption_Guide"), null);
                    list.Add(g.GetString("Menu_Guide"), () => wnd.IUIMainApi_SwitchMode(ELeftSideMode.Epg, wnd.IUIMainApi_VideoPanel_GetMode(), new DlgPanelInitParams())).MenuLogos = UicMenuItem.EMenuLogos.ListTV;
                    list.Add(g.GetString("Menu_Channel format"), () => wnd.IUIMainApi_SwitchMode(ELeftSideMode.CHANNEL_INFO__SELECT_RADIO_FORMAT, wnd.IUIMainApi_VideoPanel_GetMode(), new DlgPanelInitParams()));
                    break;
                case EMenuMode.EventsListContextMenu:
                    var ev = (EpgEvent)p.TagForResultOrSecondParam;
                    string name = ev.Text == null ? "" : ev.Text.Name;
                    if (bWithCaption)
                        list.Add(name, null);
                    list.Add(g.GetString("Menu_Description"), () => wnd.RaisePopupDlgPanel(ELeftSideMode.PopupMessageBox, new DlgPanelInitParams
                    {
                        Caption = name,
                        DialogText = ev.Text == null ? "" : ev.Text.Description
                    }));
                    if (IsRunningOnCurrentChannel(ev))
                        list.Add(g.GetString("Menu_Record"), () => Main.GetCurrentGraph().StartRecord()).MenuLogos = UicMenuItem.EMenuLogos.Record;
                    break;
            }
            return list;
        }

        private static bool IsRunningOnCurrentChannel(EpgEvent ev)
        {
            EpgChannel ch = EpgInstance.MainStorage.CurrentEpgChannel;
            DateTime now = DateTime.UtcNow;
            return ch != null && ch.Events.Events.Contains(ev) && ev.UtcTimeAsDT <= now && now < ev.UtcEndTimeAsDT;
        }
    }
}
