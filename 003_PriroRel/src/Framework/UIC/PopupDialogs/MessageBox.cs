using CPC.Loc;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;

namespace UIC.PopupDialogs
{
    /// <summary>
    /// The program's message pages.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// Asks whether to close the application; OK closes it.
        /// </summary>
        public static void CloseApplicationDialog()
        {
            var par = new DlgPanelInitParams { Caption = g.GetString("Caption_Close"), DialogText = g.GetString("Text_Close the application?") };
            par.PopupOKEvent += CPC.PlatformDepended.Application.FinalTerminateApp;
            AppWindowsManager.DefaultDialogWindow.RaisePopupDlgPanel(ELeftSideMode.PopupMessageBox, par);
        }
    }
}
