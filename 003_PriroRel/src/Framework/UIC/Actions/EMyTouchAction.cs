namespace UIC.Actions
{
    /// <summary>
    /// A step of a touch or a pointer drag. The callers name the same steps in two ways; those
    /// names share one value.
    /// </summary>
    public enum EMyTouchAction
    {
        Down,
        STARTED = Down,
        Move,
        MOVING = Move,
        Up,
        FINISHED = Up,
        /// <summary>
        /// The system took the touch back.
        /// </summary>
        Cancell,
        /// <summary>
        /// The pointer left the window.
        /// </summary>
        Leave,
    }
}
