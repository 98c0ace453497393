using BaseEngine;
using BaseTypes;
using CPC.Engines;
using UIC.MenuModels;
using UIC.MenuModels.PopupContextMenus;
using UIC.PlatformDepended.API;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace PriroRel.UIElements
{
    /// <summary>
    /// Locks the user's input on the window, and unlocks it.
    /// </summary>
    class TopButtonLock : TopButtonBase
    {
        public TopButtonLock(IGroup group, TopButtonsParams p) : base(group, p, p.OwnerAppWindow.bInputLocked ? "lock" : "unlock")
        {
        }

        public bool IsLocked { get { return OwnerAppWindow.bInputLocked; } }

        protected override void OnClick()
        {
            OwnerAppWindow.bInputLocked = !OwnerAppWindow.bInputLocked;
            UpdateLogoImage(true, IsLocked ? "lock" : "unlock");
        }
    }

    /// <summary>
    /// Shows or hides the channel's description panel at the right; does nothing while the
    /// lock button has locked the input.
    /// </summary>
    class TopButtonRightDescription : TopButtonBase
    {
        readonly TopButtonLock _Lock;

        public TopButtonRightDescription(IGroup group, TopButtonsParams p, TopButtonLock lockOrNull) : base(group, p, "description")
        {
            _Lock = lockOrNull;
        }

        protected override void OnClick()
        {
            if (_Lock != null && _Lock.IsLocked)
                return;
            var m = OwnerAppWindow.ChRightDescriptionPanelManager;
            m.SetVisible(!m.IsVisible, false);
        }
    }

    /// <summary>
    /// Opens the picture's context menu under the button, after the current channel's play item
    /// while a channel plays.
    /// </summary>
    class TopButtonChannelOrPlaybackContextMenu : TopButtonMenuBase
    {
        public TopButtonChannelOrPlaybackContextMenu(IGroup group, TopButtonsParams p, EContextMenuPlace place) : base(group, p, place)
        {
        }

        protected override void OnClick()
        {
            Channel ch = CurrentChannelStore.UI_GetCurrent_Channel();
            UicMenuItemList list = ProgDvbVideoContextMenu.CreateMain(OwnerAppWindow, GraphID.Current());
            if (ch != null)
                list.InsertRange(0, new ChannelContextMenu(true).Create(OwnerAppWindow, Main.GetNode(ch)));
            Menus.ShowContextMenu(list, OwnerAppWindow, GraphID.Current(), this, null, 0, Height);
        }
    }

    /// <summary>
    /// Back from the OSD over a played video: closes the OSD.
    /// </summary>
    class VodOsdToolbarTopButtonBackButton : TopButtonBase
    {
        public VodOsdToolbarTopButtonBackButton(IGroup group, TopButtonsParams p) : base(group, p, "back")
        {
        }

        protected override void OnClick()
        {
            if (OwnerAppWindow.OSD != null)
                OwnerAppWindow.OSD.IOSDPanelOwner_Close();
        }
    }
}
