using BaseTypes;
using CPC.Engines;
using CPC.Loc;
using UIC.AppWindows;

namespace UIC.MenuModels.PopupContextMenus
{
    /// <summary>
    /// The context menu of a channel of the channel list: play it and, while it plays, record it.
    /// </summary>
    public class ChannelContextMenu
    {
        readonly bool _bPlayOnly;

        /// <summary>
        /// bPlayOnly leaves the menu with its play item alone.
        /// </summary>
        public ChannelContextMenu(bool bPlayOnly)
        {
            _bPlayOnly = bPlayOnly;
        }

        /// <summary>
        /// Empty for no node or a node without a channel.
        /// </summary>
        public UicMenuItemList Create(AppWindow wnd, ChList.Node node)
        {
            var list = new UicMenuItemList(wnd);
            Channel ch = node != null ? node.Channel : null;
            if (ch == null)
                return list;

            list.Add(new UicMenuItem(g.GetString("Menu_Play"), () => Main.PlayChannel(ch))
            {
                MenuLogos = ch.m_bRadio ? UicMenuItem.EMenuLogos.ListRadio : UicMenuItem.EMenuLogos.ListTV
            });
            if (!_bPlayOnly && CurrentChannelStore.UI_GetCurrent_Channel() == ch)
                ProgDvbVideoContextMenu.AddRecordItem(list, Main.GetCurrentGraph());
            return list;
        }
    }
}
