namespace UIC.AppWindows
{
    /// <summary>
    /// The window's own Back button, where focus goes when a page has nothing to focus.
    /// </summary>
    public interface IBackButton
    {
        void FocusToBackButton();
    }
}
