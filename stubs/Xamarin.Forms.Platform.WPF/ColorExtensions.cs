// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): its colour conversion,
// with only the member this program calls.
namespace Xamarin.Forms.Platform.WPF
{
    public static class ColorExtensions
    {
        public static System.Windows.Media.Color ToMediaColor(this Color color)
        {
            return System.Windows.Media.Color.FromArgb((byte)(color.A * 255), (byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255));
        }
    }
}
