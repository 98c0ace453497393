using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// A transparent view over the picture that takes its taps: a tap shows or hides the OSD.
    /// </summary>
    class MiddlePanelTouchTransparencyView : ContentView
    {
        public MiddlePanelTouchTransparencyView(AppWindow w)
        {
            BackgroundColor = Color.Transparent;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => w.OSD?.OnVideoTap()) });
        }
    }
}
