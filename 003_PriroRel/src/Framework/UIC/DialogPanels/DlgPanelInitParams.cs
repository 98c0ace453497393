using NoPCL;
using UIC.Managers;

namespace UIC.DialogPanels
{
    /// <summary>
    /// What a dialog page opens on, such as the recording it shows.
    /// </summary>
    public class DlgPanelInitParams
    {
        /// <summary>
        /// The window a popup of this page opens over: the window dialogs open over.
        /// </summary>
        public AppWindows.AppWindow OwnerAppWindowForPpopup { get { return AppWindows.AppWindowsManager.DefaultDialogWindow; } }

        public object ObjectParam;

        /// <summary>
        /// The caption and text of a message page.
        /// </summary>
        public string Caption;
        public string DialogText;

        /// <summary>
        /// The caption of a message page's own button; none when empty.
        /// </summary>
        public string PopupCustomText;

        /// <summary>
        /// Raised by a message page's OK and own button.
        /// </summary>
        public event SimpleEventHandler PopupOKEvent;
        public event SimpleEventHandler PopupCustomEvent;

        public bool BoolParam;

        /// <summary>
        /// A second object the page or menu works on, such as the programme a menu is for.
        /// </summary>
        public object TagForResultOrSecondParam;

        /// <summary>
        /// The video a menu is for.
        /// </summary>
        public BaseEngine.GraphID GraphID;

        /// <summary>
        /// How the left side shows and hides the page.
        /// </summary>
        public AnimationManager.EEffect AnimationEffect = AnimationManager.EEffect.None;

        public void RaisePopupOK()
        {
            PopupOKEvent?.Invoke();
        }

        public void RaisePopupCustom()
        {
            PopupCustomEvent?.Invoke();
        }
    }
}
