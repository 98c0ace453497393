/*
 * Scales a Forms colour's 0-1 channels to WPF bytes; 0.5 becomes 127, since the cast truncates
 * 127.5.
 */
namespace PriroRel.WPF.Code
{
    static class WpfFunctions
    {
        public static System.Windows.Media.Color FormsColor2WPF(this Xamarin.Forms.Color c)
        {
            return System.Windows.Media.Color.FromArgb((byte)(c.A * 255), (byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255));
        }
    }
}
