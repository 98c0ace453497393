namespace UIC.DialogPanels
{
    /// <summary>
    /// What a dialog page opens on, such as the recording it shows.
    /// </summary>
    public class DlgPanelInitParams
    {
        public object ObjectParam;

        /// <summary>
        /// The window a popup of this page opens over: the window dialogs open over.
        /// </summary>
        public AppWindows.AppWindow OwnerAppWindowForPpopup { get { return AppWindows.AppWindowsManager.DefaultDialogWindow; } }

        public string Caption;
        public string DialogText;

        /// <summary>
        /// The text of a message box's custom button, and what its OK and custom buttons run.
        /// </summary>
        public string PopupCustomText;
        public NoPCL.SimpleEventHandler PopupOKEvent;
        public NoPCL.SimpleEventHandler PopupCustomEvent;

        /// <summary>
        /// The graph a page about the picture acts on.
        /// </summary>
        public BaseEngine.GraphID GraphID;
    }
}
