using BaseTypes;
using CPC.Engines;
using CPC.Loc;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.RightSide;

namespace UIC.MenuModels.TopMenus
{
    /// <summary>
    /// The items of the main menu in a window's header: TV and Radio, the scheduler's tasks, and
    /// info and about. Opening TV or Radio switches the window to the TV's or the radio's mode and
    /// lists the channels of that kind, which play when clicked; opening one of the others
    /// switches the window to its panel.
    /// </summary>
    public static class RootTopMainMenu
    {
        /// <summary>
        /// Where the main menu shows.
        /// </summary>
        public enum ECase { AppHeader }

        /// <summary>
        /// Only the main window, which shows the TV, has the menu; the items are the same
        /// whether the TV shows now or not.
        /// </summary>
        public static void Create(UicMenuItemList list, ECase c, bool isSecondaryWindow, bool isChannelListPresent)
        {
            if (isSecondaryWindow)
                return;
            list.Add(CreateModeItem(list.OwnerAppWindow, g.GetString("Menu_TV"), UicMenuItem.EMenuLogos.ListTV, false));
            list.Add(CreateModeItem(list.OwnerAppWindow, g.GetString("Menu_Radio"), UicMenuItem.EMenuLogos.ListRadio, true));
            list.Add(CreatePanelItem(list.OwnerAppWindow, g.GetString("Menu_Scheduler"), ERightSideMode.ProgDvb_TaskManager));
            list.Add(CreatePanelItem(list.OwnerAppWindow, g.GetString("Menu_Info and about"), ERightSideMode.Admin));
        }

        static UicMenuItem CreateModeItem(AppWindow wnd, string text, UicMenuItem.EMenuLogos logo, bool radio)
        {
            var item = new UicMenuItem(text, null) { MenuLogos = logo };
            item.OpeningEvent = () =>
            {
                wnd.IUIMainApi_SwitchMode(wnd.LeftSideManager.LeftSideMode, radio ? ERightSideMode.RadioPanel : ERightSideMode.TvPanel, null);
                var channels = new UicMenuItemList(wnd);
                foreach (Channel ch in Main.Channels)
                    if (ch.m_bRadio == radio)
                    {
                        channels.Add(new UicMenuItem(ch.m_Number + " " + ch.m_Caption, () => Main.PlayChannel(ch)));
                    }
                return channels;
            };
            return item;
        }

        /// <summary>
        /// An item that switches the window to a panel of the right side; it has no sub-menu.
        /// </summary>
        static UicMenuItem CreatePanelItem(AppWindow wnd, string text, ERightSideMode mode)
        {
            var item = new UicMenuItem(text, null);
            item.OpeningEvent = () =>
            {
                wnd.IUIMainApi_SwitchMode(wnd.LeftSideManager.LeftSideMode, mode, null);
                return null;
            };
            return item;
        }
    }
}
