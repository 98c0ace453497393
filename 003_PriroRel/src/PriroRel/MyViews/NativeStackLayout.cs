using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A stack layout on a background of the skin's gradient. A native renderer that draws the
    /// background itself sets Renderer2; without one the layout's Forms background shows it.
    /// </summary>
    public class NativeStackLayout : StackLayout
    {
        /// <summary>
        /// The native renderer of a layout with a gradient background.
        /// </summary>
        public interface INativeStackLayout
        {
            void MySetBackgroundColor(Color color);
            void UpdateBackgroundType(NativeGradientBackground.EBackgroundType type, bool force);

            /// <summary>
            /// Keeps the pointer's events on the layout while a button is down, or lets them go;
            /// false where the layout cannot.
            /// </summary>
            bool CapturePointer(bool enable);
        }

        public INativeStackLayout Renderer2;
        public NativeGradientBackground.EBackgroundType MyBackgroundType { get; private set; } = NativeGradientBackground.EBackgroundType.None;

        public NativeStackLayout()
        {
            Spacing = 0;
        }

        /// <summary>
        /// The colours of the skin are read again when force is set, even for the same type.
        /// </summary>
        public void SetBackgroundType(NativeGradientBackground.EBackgroundType type, bool force)
        {
            if (type == MyBackgroundType && !force)
                return;
            MyBackgroundType = type;
            if (Renderer2 != null)
                Renderer2.UpdateBackgroundType(type, force);
            else
                Background = NativeGradientBackground.CreateBrush(type);
        }
    }
}
