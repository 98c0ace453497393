using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.RightSide;

namespace UIC.MenuModels
{
    public static class MenuPanelFunctions
    {
        /// <summary>
        /// The guide of the current channel on the left side when the channel has one; otherwise
        /// the channel list on the right side.
        /// </summary>
        public static void ShowEpgOrTvChannelList(AppWindow w)
        {
            EPG.Data.EpgChannel epg = EPG.EpgInstance.MainStorage.CurrentEpgChannel;
            if (epg != null && epg.Events.Count > 0)
                w.IUIMainApi_SwitchMode(ELeftSideMode.Epg, w.RightSideManager.RightSideMode, new DlgPanelInitParams());
            else
                w.IUIMainApi_SwitchMode(w.LeftSideManager.LeftSideMode, ERightSideMode.ChannelList, new DlgPanelInitParams());
        }
    }
}
