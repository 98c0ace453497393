using CPC.Engines;
using CPC.Loc;

namespace UIC.DialogPanels
{
    /// <summary>
    /// About the program: its name and version, and how many channels the engine has.
    /// </summary>
    public class InfoAndAboutDlgPanel : BaseDlgPanel
    {
        public InfoAndAboutDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            ViewCreator.AddText(CPC.Customization.GlobalCPC.AppFolderName + " " + typeof(InfoAndAboutDlgPanel).Assembly.GetName().Version);
            ViewCreator.AddText(g.GetString("Text_Channels") + ": " + Main.Channels.Count);
        }

        public override string GetCaption()
        {
            return g.GetString("Caption_Info and about");
        }

        public override string GetOKButtonCaptionOrNull()
        {
            return NO_OK_BUTTON;
        }
    }
}
