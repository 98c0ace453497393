namespace UIC.DialogPanels
{
    /// <summary>
    /// A message: its caption and text, OK and the message's own button, each raising its event
    /// and closing the page.
    /// </summary>
    public class MessageBoxDlgPanel : BaseDlgPanel
    {
        public MessageBoxDlgPanel(DlgPanelsFactory.CreateParams cp) : base(cp)
        {
            if (!string.IsNullOrEmpty(Params.DialogText))
                ViewCreator.AddText(Params.DialogText);
        }

        public override string GetCaption()
        {
            return Params.Caption ?? "";
        }

        public override string GetCustomButtonCaptionOrNull()
        {
            return Params.PopupCustomText;
        }

        public override EResult DoSelfOK(bool isHardwareKey)
        {
            Params.RaisePopupOK();
            return EResult.Back;
        }

        public override bool DoCustomButton()
        {
            Params.RaisePopupCustom();
            return false;
        }
    }
}
