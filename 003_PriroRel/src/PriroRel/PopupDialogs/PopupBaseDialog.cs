using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A dialog that pops up over the whole window: the window's root grid holds it over every
    /// row.
    /// </summary>
    public class PopupBaseDialog : ContentView
    {
    }
}
