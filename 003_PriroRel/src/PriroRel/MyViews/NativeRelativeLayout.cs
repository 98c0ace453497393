using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A relative layout on a background of the skin's gradient, which its native renderer
    /// draws.
    /// </summary>
    public class NativeRelativeLayout : RelativeLayout
    {
        public NativeStackLayout.INativeStackLayout Renderer2;
        public NativeGradientBackground.EBackgroundType MyBackgroundType = NativeGradientBackground.EBackgroundType.None;
    }
}
