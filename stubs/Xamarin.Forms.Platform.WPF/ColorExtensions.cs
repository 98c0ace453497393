// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): the colour conversion
// of its Extensions namespace, with only the members this program calls.
namespace Xamarin.Forms.Platform.WPF.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// The WPF colour of a Forms colour; Color.Default is transparent.
        /// </summary>
        public static System.Windows.Media.Color ToMediaColor(this Color color)
        {
            if (color.IsDefault)
                return System.Windows.Media.Colors.Transparent;
            return System.Windows.Media.Color.FromArgb((byte)(color.A * 255), (byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255));
        }
    }
}
