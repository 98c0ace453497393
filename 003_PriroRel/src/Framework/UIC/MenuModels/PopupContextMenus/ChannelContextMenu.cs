using CPC.Engines;
using CPC.Loc;
using UIC.AppWindows;

namespace UIC.MenuModels.PopupContextMenus
{
    /// <summary>
    /// The menu of a channel of the channel list: play it, and record it while it plays.
    /// </summary>
    public class ChannelContextMenu
    {
        private readonly bool _bWithCaption;

        /// <summary>
        /// With bWithCaption the first item names the channel.
        /// </summary>
        public ChannelContextMenu(bool bWithCaption)
        {
            _bWithCaption = bWithCaption;
        }

        /// <summary>
        /// An empty menu for no channel.
        /// </summary>
        public UicMenuItemList Create(AppWindow wnd, ChList.Node node)
        {
            var list = new UicMenuItemList(wnd);
            if (node == null || node.Channel == null)
                return list;
            var ch = node.Channel;
            if (_bWithCaption)
                list.Add(ch.m_Caption, null);
            list.Add(g.GetString("Menu_Play"), () => Main.PlayChannel(ch));
            if (CurrentChannelStore.UI_GetCurrent_Channel() == ch && Main.GetCurrentGraph().IsAnyRecordingInGraph() == null)
                list.Add(g.GetString("Menu_Record"), () => Main.GetCurrentGraph().StartRecord()).MenuLogos = UicMenuItem.EMenuLogos.Record;
            return list;
        }
    }
}
