namespace UIC
{
    /// <summary>
    /// Kind of screen the program shows on, from the smallest to the largest.
    /// </summary>
    public enum EDisplayFormat
    {
        Handphone,
        Tablet,
        Computer,
        TV,
        /// <summary>
        /// The smallest phone screens count as phones here.
        /// </summary>
        HVGA = Handphone,
        /// <summary>
        /// The program fills the right half of a screen, tall or wide.
        /// </summary>
        HalfRightLong,
        HalfRightWide,
    }
}
