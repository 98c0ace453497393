namespace UIC.AppWindows
{
    /// <summary>
    /// Sizes and places the panels of a window (menu, OSD, video); the platform's subclass holds
    /// the views.
    /// </summary>
    public abstract class PanelsLayoutManager
    {
        public readonly AppWindow OwnerAppWindow;

        /// <summary>
        /// While set, changes of the panels do not lay them out again.
        /// </summary>
        protected bool bSkipLayoutChanges;

        protected PanelsLayoutManager(AppWindow wnd)
        {
            OwnerAppWindow = wnd;
        }

        /// <summary>
        /// Holds the layout while a panel's views are swapped, so no layout pass sees them half
        /// done.
        /// </summary>
        public void StopLayoutCalculation()
        {
            bSkipLayoutChanges = true;
        }

        /// <summary>
        /// Lets the layout run again and lays the panels out once.
        /// </summary>
        public void ResumeLayoutCalculation()
        {
            bSkipLayoutChanges = false;
            UpdatePanelSizes(true, false);
        }

        protected abstract void UpdatePanelSizes(bool force, bool inResizeTime);
    }
}
