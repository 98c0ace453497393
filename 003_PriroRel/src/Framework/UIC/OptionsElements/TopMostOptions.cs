namespace UIC.OptionsElements
{
    /// <summary>
    /// Whether the main window stays above the other windows of the desktop.
    /// </summary>
    public static class TopMostOptions
    {
        public static bool bTopmost;
    }
}
