// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): the extension form of
// Platform.GetRenderer that this program calls.
namespace Xamarin.Forms.Platform.WPF
{
    public static class VisualElementExtensions
    {
        public static IVisualElementRenderer GetRenderer(this VisualElement self)
        {
            return Platform.GetRenderer(self);
        }
    }
}
