using System.Collections.Generic;
using System.IO;
using BaseTypes;
using NoPCL;
using UIC.DialogPanels;
using UIC.LeftSide;

namespace UIC.PlatformDepended
{
    /// <summary>
    /// The index of the item the user chose.
    /// </summary>
    public delegate void SelectItemEventHandler(int index);

    /// <summary>
    /// The file the user chose: its full name, a stream open on it where the platform gives one
    /// instead of a name (else null), and the name to show for it.
    /// </summary>
    public delegate void SelectFileEventHandler(string fileName, Stream streamOrNull, string fileCaption);

    public delegate void SelectFolderEventHandler(string folder);

    public delegate void SelectChannelEventHandler(ChannelID chID);

    /// <summary>
    /// The dialogs of the platform: message boxes, lists, file, folder and channel choosers; the
    /// host registers it in API.PlatformDialogs._m. Each returns at once and reports the choice
    /// through its handler; a dialog closed without a choice calls nothing.
    /// </summary>
    public abstract class IPlatformDialogs
    {
        /// <summary>
        /// Shows the page of the left side's mode id as a popup over the window.
        /// </summary>
        public abstract void PopupBaseUIElementsDlg(ELeftSideMode id, DlgPanelInitParams p);

        /// <summary>
        /// A message with an OK button and a button named custom.
        /// </summary>
        public abstract void MessageBox_WithCustom(string caption, string text, SimpleEventHandler evOk, string custom, SimpleEventHandler evCustom);

        /// <summary>
        /// A list of texts with the item current marked.
        /// </summary>
        public abstract void ShowCustomListDlg(List<string> list, int current, string caption, SelectItemEventHandler onSelect, bool notReturnFocusAfterSelect = false);

        /// <summary>
        /// The OS's own dialog for a new file; false when the platform has none, and then
        /// nothing was shown.
        /// </summary>
        public abstract bool OsCreateFileDialog(string folder, string defFileName, SelectFileEventHandler SelectFileEvent);

        /// <summary>
        /// Chooses an existing file in folder among those matching the masks.
        /// </summary>
        public abstract void OpenFileDialog(string folder, string extMask, string extMaskList, SelectFileEventHandler SelectFileEvent, bool notReturnFocusAfterSelect = false);

        public abstract void ShowChannelSelectionDlg(ChannelID chID, SelectChannelEventHandler SelectChannelEvent);

        public abstract void SelectFolderDialogAsync(string inFolder, SelectFolderEventHandler SelectFileEvent);

        /// <summary>
        /// Chooses where a new file named like defFileName goes.
        /// </summary>
        public abstract void CreateFileDlg(string folder, string defFileName, SelectFileEventHandler SelectFileEvent);
    }
}
