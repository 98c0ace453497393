using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A panel of one content view (the OSD's top or bottom bar) on a background of its own. It is
    /// its own root: Root2 is the view that goes into the parent layout.
    /// </summary>
    public class SimpleGradientSingleLayout : ContentView
    {
        public View Root2 { get { return this; } }

        /// <summary>
        /// The two flags (both callers pass true, false) choose nothing that the callers show, so
        /// they are not kept.
        /// </summary>
        public SimpleGradientSingleLayout(bool bFlag1, bool bFlag2)
        {
        }

        public void MySetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        /// <summary>
        /// The bar's background in the gradient of the type (see NativeGradientBackground).
        /// </summary>
        public void SetBackgroundType(NativeGradientBackground.EBackgroundType type)
        {
            Background = NativeGradientBackground.CreateBrush(type);
        }
    }
}
