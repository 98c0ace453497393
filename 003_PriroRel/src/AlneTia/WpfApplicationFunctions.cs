/*
 * Application-level WPF operations: shutdown, window handles for engines and dialogs, the closing
 * dialog and opening the application folder.
 */
using System;
using CPC.PlatformDepended;
using UIC;
using UIC.Actions;

// ReSharper disable once CheckNamespace
namespace AlneTia
{
    class WpfApplicationFunctions : IApplicationFunctions
    {
        #region IApplicationFunctions

        public void FinalTerminateApp()
        {
            // Shuts down the current WPF Application. Shutdown must be called on that
            // application's dispatcher thread.
            System.Windows.Application.Current.Shutdown();
        }

        public IntPtr GetMainWinHandleForEngineStart()
        {
            // Returns IntPtr.Zero until the UI window's HwndSource exists, so callers that start
            // engines or dialogs early get no owner window.
            return PriroRel.WPF.App.g_UiWindow._UiHwndSource == null ? IntPtr.Zero : PriroRel.WPF.App.g_UiWindow._UiHwndSource.Handle;
        }

        public IntPtr GetMainWinHandleForDialogs()
        {
            // Dialogs share the engine-start handle, including the same IntPtr.Zero case.
            return GetMainWinHandleForEngineStart();
        }

        public void RestartApp()
        {
        }
        public void RaiseClosingApp()
        {
            UIC.PopupDialogs.MessageBox.CloseApplicationDialog();
        }
        public void ClearConfigAndRestartMeldaTra()
        {
        }

        public void ScreenShot(string fname = null)
        {
        }

        public void OpenMDFolder()
        {
            CommonWin32.CommonFunctions.OpenMDFolder(Tools.MyFolders.GetApplicationPath().GetPath());
        }
        #endregion
    }
}
