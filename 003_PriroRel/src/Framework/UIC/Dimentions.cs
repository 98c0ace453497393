namespace UIC
{
    /// <summary>
    /// Sizes of the program's views, in dip.
    /// </summary>
    public static class Dimentions
    {
        /// <summary>
        /// Height of the line that shows how far a programme has run.
        /// </summary>
        public static double EpgDurationLineHeight = 4;

        /// <summary>
        /// Heights of the time-shift cursor, at rest and while it is dragged.
        /// </summary>
        public static double TsCursorNormalHeight = 12;
        public static double TsCursorTouchedHeight = 16;
    }
}
