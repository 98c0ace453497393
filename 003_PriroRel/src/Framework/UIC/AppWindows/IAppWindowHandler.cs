namespace UIC.AppWindows
{
    /// <summary>
    /// The platform's handle of the window a page is created in; the main page has none.
    /// </summary>
    public interface IAppWindowHandler
    {
    }
}
