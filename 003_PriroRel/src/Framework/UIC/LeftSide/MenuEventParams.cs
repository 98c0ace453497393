namespace UIC.LeftSide
{
    /// <summary>
    /// How the menu was asked for.
    /// </summary>
    public class MenuEventParams
    {
        /// <summary>
        /// The menu key was pressed (not a tap or click on a menu button).
        /// </summary>
        public bool IsBindKey;
    }
}
