using UIC.DialogPanels;
using UIC.LeftSide;

namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// The platform's dialogs; the host sets _m at start.
    /// </summary>
    public static class PlatformDialogs
    {
        public static IPlatformDialogs _m;

        public static void PopupBaseUIElementsDlg(ELeftSideMode id, DlgPanelInitParams p)
        {
            _m.PopupBaseUIElementsDlg(id, p);
        }
    }
}
