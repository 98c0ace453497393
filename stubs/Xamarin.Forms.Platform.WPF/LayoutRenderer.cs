// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): the renderer of a Forms
// layout, with only the members this program calls.
using System.Windows.Controls;

namespace Xamarin.Forms.Platform.WPF
{
    /// <summary>
    /// Shows a Forms layout in a WPF panel, which it makes when the layout is attached.
    /// </summary>
    public class LayoutRenderer : ViewRenderer<Layout, Panel>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Layout> e)
        {
            if (e.NewElement != null && Control == null)
                SetNativeControl(new Canvas());
            base.OnElementChanged(e);
        }
    }
}
