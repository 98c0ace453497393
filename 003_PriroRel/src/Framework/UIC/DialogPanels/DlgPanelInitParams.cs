namespace UIC.DialogPanels
{
    /// <summary>
    /// What a dialog page opens on, such as the recording it shows.
    /// </summary>
    public class DlgPanelInitParams
    {
        public object ObjectParam;

        /// <summary>
        /// The title and text of a message box page.
        /// </summary>
        public string Caption;
        public string DialogText;

        /// <summary>
        /// A second object the page opens on, such as the programme a menu is about.
        /// </summary>
        public object TagForResultOrSecondParam;
    }
}
