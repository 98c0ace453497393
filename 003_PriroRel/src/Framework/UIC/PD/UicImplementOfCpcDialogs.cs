namespace UIC.PD
{
    /// <summary>
    /// The dialogs the engine layer asks of the user interface; the host sets _m at start.
    /// </summary>
    public abstract class UicImplementOfCpcDialogs
    {
        public static UicImplementOfCpcDialogs _m;

        /// <summary>
        /// Shows a short message that goes away by itself.
        /// </summary>
        public abstract void ShowPromptDialog(string text);
    }
}
