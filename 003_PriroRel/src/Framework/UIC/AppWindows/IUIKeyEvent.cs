namespace UIC.AppWindows
{
    /// <summary>
    /// Takes the keys a list does not use itself: Left and Right, which leave the list for the
    /// menu or the toolbar beside it.
    /// </summary>
    public interface IUIKeyEvent
    {
        void IUIKeyEvent_OnLeft();
        void IUIKeyEvent_OnRight();

        /// <summary>
        /// Up on the list's first item: focus goes to whatever stands above the list.
        /// </summary>
        void IUIKeyEvent_OnFocus();
    }
}
