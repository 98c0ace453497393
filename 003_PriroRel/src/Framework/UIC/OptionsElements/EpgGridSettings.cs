namespace UIC.OptionsElements
{
    /// <summary>
    /// The user's settings of the programme guide.
    /// </summary>
    public static class EpgGridSettings
    {
        /// <summary>
        /// The guide's lists show each programme's description under its name.
        /// </summary>
        public static bool ShowDescription = true;
    }
}
