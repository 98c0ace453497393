using UIC.LeftSide;
using UIC.RightSide;

namespace UIC.AppWindows
{
    /// <summary>
    /// How a window lays out its OSD (the picture with its bars) and its menu (the left side),
    /// by the modes of both sides and the screen's orientation. The platform's subclass sizes
    /// its views by the mode and by the menu's share of the window, which the user changes by
    /// dragging the menu's edge.
    /// </summary>
    public abstract class PanelsLayoutManager
    {
        public enum EPLMMode
        {
            None,
            /// <summary>
            /// The OSD above, the menu below (portrait).
            /// </summary>
            ChListAndOSD,
            ChListAndRadioInfo,
            /// <summary>
            /// The radio's panel above at its own height, the menu below it takes the rest.
            /// </summary>
            RadioFull,
            /// <summary>
            /// The menu beside the OSD (landscape).
            /// </summary>
            ChListAndFullScreenOSD,
            /// <summary>
            /// The OSD takes the window; a menu shows over it.
            /// </summary>
            OSDOnly,
            Triple,
            ThreeParts,
            Portret2,
        }

        /// <summary>
        /// Which of the menu's shares applies: its share of the width beside the OSD, or of the
        /// height under it.
        /// </summary>
        public enum EMenuWidthMode { Landscape, Portrait }

        public readonly AppWindow OwnerAppWindow;
        public EPLMMode _PlmMode = EPLMMode.None;
        public bool _bIsResizeMode;

        /// <summary>
        /// Set while a side rebuilds its views, so that the half built views are not sized.
        /// </summary>
        protected bool bSkipLayoutChanges;

        public EMenuWidthMode _MenuWithMode
        {
            get { return OwnerAppWindow.DisplayState.IsPortrait ? EMenuWidthMode.Portrait : EMenuWidthMode.Landscape; }
        }

        protected PanelsLayoutManager(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
            wnd.ModeSwitched += OnModeSwitched;
        }

        void OnModeSwitched(ELeftSideMode left, ERightSideMode right)
        {
            SetPlmMode2(GetPlmMode(left, right));
            UpdatePanelSizes(true, false);
        }

        /// <summary>
        /// The radio's panel stands above its list in portrait and beside it in landscape. With
        /// no page on the left the OSD takes the window; otherwise the menu goes under the OSD in
        /// portrait and beside it in landscape.
        /// </summary>
        EPLMMode GetPlmMode(ELeftSideMode left, ERightSideMode right)
        {
            bool portrait = OwnerAppWindow.DisplayState.IsPortrait;
            if (right == ERightSideMode.RadioPanel || right == ERightSideMode.RadioAdditionPanel)
                return portrait ? EPLMMode.RadioFull : EPLMMode.ChListAndFullScreenOSD;
            if (left == ELeftSideMode.None)
                return EPLMMode.OSDOnly;
            return portrait ? EPLMMode.ChListAndOSD : EPLMMode.ChListAndFullScreenOSD;
        }

        protected abstract void UpdatePanelSizes(bool force, bool inResizeTime);
        protected abstract void SetPlmMode2(EPLMMode mode);

        public virtual bool IsMouseInMenuPanel()
        {
            return false;
        }

        public virtual void OnMainScreenResize()
        {
            UpdatePanelSizes(true, false);
        }

        /// <summary>
        /// The window gets a new size; the panels are sized after it.
        /// </summary>
        public virtual void BeforeResizingEvents(double width, double height)
        {
        }

        /// <summary>
        /// Portrait and landscape lay the menu out differently.
        /// </summary>
        public virtual void AfterRotate(double width, double height)
        {
            SetPlmMode2(GetPlmMode(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode));
            UpdatePanelSizes(true, false);
        }

        /// <summary>
        /// The menu's edge can be dragged while the menu stands beside or under the OSD.
        /// </summary>
        public bool IsResizePossible()
        {
            return _PlmMode == EPLMMode.ChListAndOSD || _PlmMode == EPLMMode.ChListAndFullScreenOSD;
        }

        public virtual void OnBeginResize(bool fromTouch)
        {
        }

        public virtual void OnEndResize()
        {
        }

        /// <summary>
        /// The user dragged the menu's edge: its new share is in the display state.
        /// </summary>
        public void PanelUserResizing()
        {
            UpdatePanelSizes(false, true);
        }

        public void StopLayoutCalculation()
        {
            bSkipLayoutChanges = true;
        }

        public void ResumeLayoutCalculation()
        {
            bSkipLayoutChanges = false;
            UpdatePanelSizes(true, false);
        }
    }
}
