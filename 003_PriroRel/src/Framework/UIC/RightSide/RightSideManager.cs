namespace UIC.RightSide
{
    /// <summary>
    /// The right side of a window: which mode it shows.
    /// </summary>
    public class RightSideManager
    {
        public ERightSideMode RightSideMode = ERightSideMode.None;

        /// <summary>
        /// The time-shift navigation buttons show while the right side is in time-shift mode.
        /// </summary>
        public bool IsTimeshiftNavigationMode()
        {
            return RightSideMode == ERightSideMode.TimeShift;
        }
    }
}
