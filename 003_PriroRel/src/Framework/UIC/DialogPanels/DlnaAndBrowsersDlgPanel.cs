using CPC.Loc;

namespace UIC.DialogPanels
{
    /// <summary>
    /// Playing on other devices over DLNA and in browsers: the platform finds no such device, so
    /// the page has its caption only.
    /// </summary>
    public class DlnaAndBrowsersDlgPanel : BaseDlgPanel
    {
        public DlnaAndBrowsersDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
        }

        public override string GetCaption()
        {
            return g.GetString("Caption_DLNA and browsers");
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }
    }
}
