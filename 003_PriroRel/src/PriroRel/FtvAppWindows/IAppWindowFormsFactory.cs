using UIC.AppWindows;
using static UIC.AppWindows.MultiAppWindow;

namespace PriroRel.FtvAppWindows
{
    /// <summary>
    /// Makes the app window of a page.
    /// </summary>
    public interface IAppWindowFormsFactory
    {
        AppWindowForms CreateAppWindow(IAppWindowHandler windowHandler, EWCID id, AppWindowContentPage cp);
    }
}
