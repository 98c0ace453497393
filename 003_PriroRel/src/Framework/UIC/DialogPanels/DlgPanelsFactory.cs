using System;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.UIElementModels;

namespace UIC.DialogPanels
{
    /// <summary>
    /// Makes the page of a left side mode.
    /// </summary>
    public static class DlgPanelsFactory
    {
        public class CreateParams
        {
            public readonly ELeftSideMode Mode;
            public readonly DlgPanelInitParams Params;
            public readonly MyBundle State;
            public readonly UIElementModelsViewCreator ViewCreator;
            public readonly AppWindow OwnerAppWindow;
            public readonly bool bRightOptionsMode;

            /// <summary>
            /// The element to focus first: given by the last build of the page, set by the page;
            /// -1 for none.
            /// </summary>
            public int FocusedItem;

            public CreateParams(ELeftSideMode mode, DlgPanelInitParams p, MyBundle state, UIElementModelsViewCreator creator, AppWindow wnd, bool bRightOptionsMode, int focusedItem)
            {
                Mode = mode;
                Params = p;
                State = state;
                ViewCreator = creator;
                OwnerAppWindow = wnd;
                this.bRightOptionsMode = bRightOptionsMode;
                FocusedItem = focusedItem;
            }
        }

        /// <summary>
        /// The page of cp.Mode (p is cp.Params); throws for a mode that has no page.
        /// </summary>
        public static BaseDlgPanel Create(CreateParams cp, DlgPanelInitParams p)
        {
            switch (cp.Mode)
            {
                case ELeftSideMode.Epg:
                    return new EpgDlgPanel(cp);
                case ELeftSideMode.PopupMessageBox:
                    return new MessageBoxDlgPanel(cp);
                case ELeftSideMode.RecordInfo:
                    return new RecordInfoDlgPanel(cp);
                case ELeftSideMode.eSchedulerChannelItem:
                case ELeftSideMode.eSchedulerProcessCmdItem:
                    return new SchedulerItemDlgPanel(cp);
                case ELeftSideMode.CHANNEL_INFO__SELECT_RADIO_FORMAT:
                    return new ChannelFormatDlgPanel(cp);
                case ELeftSideMode.DlnaAndBrowsers:
                    return new DlnaAndBrowsersDlgPanel(cp);
                case ELeftSideMode.InfoAndAbout:
                    return new InfoAndAboutDlgPanel(cp);
                default:
                    throw new ArgumentOutOfRangeException(nameof(cp), cp.Mode, "No page for this left side mode");
            }
        }
    }
}
