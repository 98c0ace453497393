namespace UIC.LeftSide
{
    /// <summary>
    /// The menu button was pressed.
    /// </summary>
    public class MenuEventParams
    {
        /// <summary>
        /// By a key bound to the menu, not by the mouse or a tap.
        /// </summary>
        public bool IsBindKey;
    }
}
