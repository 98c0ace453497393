using UIC.AppWindows;
using UIC.LeftSide;
using UIC.UIElementModels;

namespace UIC.DialogPanels
{
    /// <summary>
    /// The model of a page of the left menu: its caption, its elements (made through the
    /// factory's view creator when the page is made), the buttons under it and what they do. A
    /// button the page does not handle makes the window go back.
    /// </summary>
    public abstract class BaseDlgPanel
    {
        /// <summary>
        /// DoSelfOK: Ok when the page did the work and stays; Back when the window goes back.
        /// </summary>
        public enum EResult { Ok, Back }

        /// <summary>
        /// The OK caption of a page without an OK button.
        /// </summary>
        public const string NO_OK_BUTTON = "";

        public readonly AppWindow OwnerAppWindow;
        public readonly bool bRightOptionsMode;
        public bool bAfterCreateLeftPanelCalled;

        protected readonly ELeftSideMode Mode;
        protected DlgPanelInitParams Params;
        protected readonly UIElementModelsViewCreator ViewCreator;

        protected BaseDlgPanel(DlgPanelsFactory.CreateParams cp)
        {
            OwnerAppWindow = cp.OwnerAppWindow;
            bRightOptionsMode = cp.bRightOptionsMode;
            Mode = cp.Mode;
            Params = cp.Params ?? new DlgPanelInitParams();
            ViewCreator = cp.ViewCreator;
        }

        /// <summary>
        /// A list page fills the menu with its list view instead of elements one below the other.
        /// </summary>
        public static bool IsListModeDialog(ELeftSideMode mode)
        {
            return mode == ELeftSideMode.Epg;
        }

        public static bool IsNeedFillToParent(ELeftSideMode mode)
        {
            return IsListModeDialog(mode);
        }

        public abstract string GetCaption();

        /// <summary>
        /// The page is in the window with its size.
        /// </summary>
        public virtual void AfterCreateLeftPanel()
        {
        }

        /// <summary>
        /// The view of a list page; null for the other pages.
        /// </summary>
        public virtual object GetViewObjectForListMode()
        {
            return null;
        }

        public virtual bool IsNeedButtons()
        {
            return true;
        }

        /// <summary>
        /// Null gives the OK button its usual caption; NO_OK_BUTTON gives no OK button.
        /// </summary>
        public virtual string GetOKButtonCaptionOrNull()
        {
            return null;
        }

        /// <summary>
        /// The caption of the page's own button; none when null or empty.
        /// </summary>
        public virtual string GetCustomButtonCaptionOrNull()
        {
            return null;
        }

        public virtual string GetSecondCustomButtonCaptionOrNull()
        {
            return null;
        }

        /// <summary>
        /// Another caption for the Back/Cancel button; null keeps it.
        /// </summary>
        public virtual string GetCancelCaption()
        {
            return null;
        }

        /// <summary>
        /// Whether the Left key goes back from the page.
        /// </summary>
        public virtual bool IsLeftButtonToBack()
        {
            return true;
        }

        /// <summary>
        /// Whether the screen stays on while the page shows.
        /// </summary>
        public virtual bool IsNoSleep()
        {
            return false;
        }

        public virtual bool IsCancelBackButton()
        {
            return false;
        }

        public virtual EResult DoSelfOK(bool isHardwareKey)
        {
            return EResult.Back;
        }

        /// <summary>
        /// The Back/Cancel button; true when the page handled it.
        /// </summary>
        public virtual bool OnCancel()
        {
            return false;
        }

        public virtual bool DoCustomButton()
        {
            return false;
        }

        public virtual bool DoSecondCustomButton()
        {
            return false;
        }

        public virtual bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            return false;
        }

        public virtual void OnUpdateOfParameter(DlgPanelInitParams imps)
        {
            Params = imps ?? new DlgPanelInitParams();
        }

        public virtual void BeforeDestroy()
        {
        }

        public virtual ChList.Node GetCurrentNodeIfChannelList()
        {
            return null;
        }

        public virtual void UpdateNodeIfChannelList(ChList.Node node)
        {
        }

        public virtual void OnSaveInstanceState(MyBundle state)
        {
        }

        public virtual bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
        {
            return false;
        }
    }
}
