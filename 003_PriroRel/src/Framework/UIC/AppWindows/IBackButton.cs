namespace UIC.AppWindows
{
    /// <summary>
    /// The back button of a window's header.
    /// </summary>
    public interface IBackButton
    {
        void FocusToBackButton();
    }
}
