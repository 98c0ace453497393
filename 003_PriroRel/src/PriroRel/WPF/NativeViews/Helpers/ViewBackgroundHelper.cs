using System.Windows.Controls;
using System.Windows.Media;
using PriroRel.MyViews;
using PriroRel.WPF.Code;

namespace PriroRel.WPF.NativeViews.Helpers
{
    /// <summary>
    /// Paints a WPF panel in the skin's gradient of a background type; with no type it shows the
    /// Forms view's own colour.
    /// </summary>
    class ViewBackgroundHelper
    {
        readonly Panel _Control;
        readonly bool _bHorizontal;
        readonly Xamarin.Forms.VisualElement _View;
        NativeGradientBackground.EBackgroundType _Type = NativeGradientBackground.EBackgroundType.None;

        /// <param name="horizontal">The gradient runs from left to right instead of downwards.</param>
        public ViewBackgroundHelper(Panel control, bool horizontal, Xamarin.Forms.VisualElement view)
        {
            _Control = control;
            _bHorizontal = horizontal;
            _View = view;
        }

        /// <summary>
        /// The colours of the skin are read again when force is set, even for the same type.
        /// </summary>
        public void UpdateBackgroundType(NativeGradientBackground.EBackgroundType type, bool force)
        {
            if (type == _Type && !force)
                return;
            _Type = type;
            Xamarin.Forms.Color[] c = NativeGradientBackground.GetColors(type);
            if (c == null)
            {
                _Control.Background = new SolidColorBrush(_View.BackgroundColor.IsDefault ? Colors.Transparent : _View.BackgroundColor.FormsColor2WPF());
                return;
            }
            var stops = new GradientStopCollection();
            for (int i = 0; i < c.Length; i++)
                stops.Add(new GradientStop(c[i].FormsColor2WPF(), (double)i / (c.Length - 1)));
            _Control.Background = new LinearGradientBrush(stops, _bHorizontal ? 0 : 90);
        }
    }
}
