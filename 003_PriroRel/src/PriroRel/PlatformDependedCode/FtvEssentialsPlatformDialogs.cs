/*
 * Implements the platform dialogs with in-app popups shown on the default dialog window. These
 * cover message boxes with a custom button, list pickers, channel selection, and file and folder
 * selection. OsCreateFileDialog always returns false, so CreateFileDlg always falls back to the
 * in-app folder selector. It joins the chosen folder with the default file name and runs the
 * result through GenUniqFileName before reporting it. The folder and file-creation dialogs first
 * request external storage permissions if the platform needs them.
 */
using PriroRel.PopupDialogs;
using CPC.PlatformDepended;
using NoPCL;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.PlatformDepended.API;
using UIC.PlatformDepended;
using System.Collections.Generic;
using UIC.LeftSide;
using System.IO;
using VOD;

namespace PriroRel.PlatformDependedCode
{
    class FtvEssentialsPlatformDialogs : IPlatformDialogs
    {

        const bool bUseOsDialogIfPossible = true;

        public override void PopupBaseUIElementsDlg(ELeftSideMode id, DlgPanelInitParams p)
        {
			// The check uses the default dialog window, but the popup is created for
			// p.OwnerAppWindowForPpopup. When no usable window exists the request is dropped and
			// logged, with "null" in place of an empty caption or text.
			if (AppWindowsManager.DefaultDialogWindow != null && AppWindowsManager.DefaultDialogWindow.DisplayState.ScreenWidthDip > 0)
            {
                PopupBaseUIElementsDlg f = new PopupBaseUIElementsDlg(p.OwnerAppWindowForPpopup);
                if (f != null)
                {
                    f.Show(id, p);
                }
            }
            else
            {
                CPC.UILog.Log("Error! Skip PopupBaseUIElementsDlg without AppWindow or width=0" +
                    (string.IsNullOrEmpty(p.Caption) ? "null" : p.Caption) + " " + 
                    (string.IsNullOrEmpty(p.DialogText) ? "null" : p.DialogText));
            }
        }

        public override void MessageBox_WithCustom(string caption, string text, SimpleEventHandler evOk, string custom, SimpleEventHandler evCustom)
        {
            DlgPanelInitParams p = new DlgPanelInitParams();
            p.Caption = caption;
            p.DialogText = text;
            p.PopupCustomText = custom;
            p.PopupOKEvent += () => { evOk.Invoke(); };
            p.PopupCustomEvent += () => { evCustom.Invoke(); };
            // The message box is not shown directly but raised as a PopupMessageBox panel on the
            // default dialog window, which carries both button handlers.
            AppWindowsManager.DefaultDialogWindow.RaisePopupDlgPanel(ELeftSideMode.PopupMessageBox, p);
        }

        public override void ShowCustomListDlg(List<string> list, int current, string caption, SelectItemEventHandler onSelect, bool notReturnFocusAfterSelect = false)
        {
            // Creating and showing the list are posted to the UI thread, so this call returns
            // before the list appears.
            CPC.PlatformDepended.Sync.UIRunAsync(() =>
            {
                PopupCustomListMenu m = new PopupCustomListMenu(AppWindowsManager.DefaultDialogWindow);
                // A null or empty caption is replaced by "listDlg" only in the fourth argument;
                // the caption argument itself is passed unchanged.
                m.Show(list, current, caption, string.IsNullOrEmpty(caption) ? "listDlg" : caption, onSelect, notReturnFocusAfterSelect);
            });
        }


        public override bool OsCreateFileDialog(string folder, string defFileName, SelectFileEventHandler SelectFileEvent)
        {
            return false;
        }

        public override void OpenFileDialog(string folder, string extMask, string extMaskList, SelectFileEventHandler SelectFileEvent, bool notReturnFocusAfterSelect = false)
        {
            // extMask and extMaskList reach SelectFileOverSelfDialog in a different order from the
            // one this method receives them in.
            PopupFolderSelectionDlg.SelectFileOverSelfDialog(AppWindowsManager.DefaultDialogWindow, folder, extMask, SelectFileEvent, extMaskList, notReturnFocusAfterSelect);
        }

        public override void ShowChannelSelectionDlg(BaseTypes.ChannelID chID, SelectChannelEventHandler SelectChannelEvent)
        {
            new PopupChannelSelectionDlg(AppWindowsManager.DefaultDialogWindow).Show(chID, SelectChannelEvent);
        }


        public override async void SelectFolderDialogAsync(string inFolder, SelectFolderEventHandler SelectFileEvent)
        {
			CPC.PlatformDepended.FileSystem.RequestExternalStoragePermissionsIfNeed();
			// The permission request comes first, and the in-app folder dialog is opened right
			// after it.
			ProgTVFolderDialog(inFolder, SelectFileEvent);
        }

		protected void ProgTVFolderDialog(string inFolder, SelectFolderEventHandler SelectFileEvent)
		{
			// The selector's stream and caption arguments are ignored, and only the chosen folder
			// name reaches SelectFileEvent.
			new PopupFolderSelectionDlg(AppWindowsManager.DefaultDialogWindow).Show(inFolder, (fname, streamOrNull, fileCaption) =>
			{
				SelectFileEvent?.Invoke(fname);
			}, true);
		}

		public override void CreateFileDlg(string folder, string defFileName, SelectFileEventHandler SelectFileEvent)
        {
			CPC.PlatformDepended.FileSystem.RequestExternalStoragePermissionsIfNeed();

            if (!OsCreateFileDialog(folder, defFileName, SelectFileEvent))
            {
                new PopupFolderSelectionDlg(AppWindowsManager.DefaultDialogWindow).Show(folder, (fname, streamOrNull, fileCaption) =>
                {
                    // For example, folder "/rec" and name "a.ts" give "/rec/a.ts", which then goes
                    // through GenUniqFileName before it is reported.
                    string res2 = Path.Combine(fname, defFileName);
                    res2 = Tools.MyFileFunctions.GenUniqFileName(res2);
                    SelectFileEvent?.Invoke(res2, streamOrNull, fileCaption);
                }, true);
            }
        }




    }
}
