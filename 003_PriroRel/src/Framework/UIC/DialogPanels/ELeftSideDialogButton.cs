namespace UIC.DialogPanels
{
    /// <summary>
    /// The buttons under a page of the left menu. The callers name them in two ways; those names
    /// share one value.
    /// </summary>
    public enum ELeftSideDialogButton
    {
        OK,
        OK_BUTTON = OK,
        Back,
        CANCEL_BUTTON = Back,
        OptionMenu,
        THIRD_BUTTON = OptionMenu,
        SecondOptionMenu,
        SECOND_BUTTON = SecondOptionMenu,
    }
}
