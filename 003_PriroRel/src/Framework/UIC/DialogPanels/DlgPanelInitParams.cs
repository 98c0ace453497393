namespace UIC.DialogPanels
{
    /// <summary>
    /// What a dialog page opens on, such as the recording it shows.
    /// </summary>
    public class DlgPanelInitParams
    {
        public object ObjectParam;

        public bool BoolParam;
    }
}
