/*
 * Shows a prompt as a tooltip-style popup on the main window and, when Show reports success,
 * closes it about three seconds later: a pool thread sleeps, then posts Close through
 * Sync.UIRunAsync so the popup is closed on the UI thread.
 */
using System.Threading;
using System.Threading.Tasks;
using CPC.PlatformDepended;
using PriroRel.PopupDialogs;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.PD;

namespace PriroRel.PlatformDependedCode
{
    class FtvCPCDialogs : UicImplementOfCpcDialogs
    {
        public override void ShowPromptDialog(string text)
        {
            PopupToolTipTextMessage popup = new PopupToolTipTextMessage(AppWindowsManager.MainWindow);
            if (popup.Show(text))
            {
                Task.Run(() =>
                {
                    Thread.Sleep(3000);
                    Sync.UIRunAsync(() =>
                    {
                        popup.Close();
                    });
                });
            }
        }
    }
}
