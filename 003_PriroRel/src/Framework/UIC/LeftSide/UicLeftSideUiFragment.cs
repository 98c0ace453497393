using UIC.AppWindows;
using UIC.DialogPanels;

namespace UIC.LeftSide
{
    /// <summary>
    /// A page of the left side as its manager sees it: the platform's subclass builds the views
    /// and passes buttons, keys and commands to the page's model.
    /// </summary>
    public abstract class UicLeftSideUiFragment
    {
        public abstract string GetCaption();

        /// <summary>
        /// The view was put in the window.
        /// </summary>
        public virtual void AfterAddView()
        {
        }

        public virtual void OnAfterShowAnimation()
        {
        }

        /// <summary>
        /// The page is about to go (its hide animation may still run).
        /// </summary>
        public virtual void OnBeforeDestroy()
        {
        }

        public virtual void OnDestroy()
        {
        }

        /// <summary>
        /// The page's view leaves its container.
        /// </summary>
        public virtual void ContainerOnDestroy()
        {
        }

        public virtual bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return false;
        }

        public virtual void OnUpdateOfParameter(DlgPanelInitParams imps)
        {
        }

        public virtual void OnSaveInstanceState(MyBundle state)
        {
        }

        /// <summary>
        /// The channel list's current node when the page is a channel list; null otherwise.
        /// </summary>
        public virtual ChList.Node GetCurrentNodeIfChannelList()
        {
            return null;
        }

        public virtual void UpdateNodeIfChannelList(ChList.Node node)
        {
        }

        /// <summary>
        /// The menu key: true when the page gave the menu to show in result.
        /// </summary>
        public virtual bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
        {
            return false;
        }

        /// <summary>
        /// A button of the page's button row, or a key doing its work; true when the page handled
        /// it.
        /// </summary>
        protected virtual bool OnDialogButton(ELeftSideDialogButton btn, bool isHardwareKey)
        {
            return false;
        }

        /// <summary>
        /// Whether the Back key works as the page's Cancel button.
        /// </summary>
        protected virtual bool IsCancelBackButton()
        {
            return false;
        }

        /// <summary>
        /// The Back key: true when the page took it as its Cancel.
        /// </summary>
        public bool OnBackPressed(bool isHardwareKey)
        {
            return IsCancelBackButton() && OnDialogButton(ELeftSideDialogButton.CANCEL_BUTTON, isHardwareKey);
        }
    }
}
