namespace UIC.AppWindows
{
    /// <summary>
    /// Takes the keys that leave a list at its edges, and the focus coming to it.
    /// </summary>
    public interface IUIKeyEvent
    {
        void IUIKeyEvent_OnRight();
        void IUIKeyEvent_OnLeft();
        void IUIKeyEvent_OnFocus();
    }
}
