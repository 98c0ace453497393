using System.Windows;
using System.Windows.Media;

namespace PriroRel.WPF.NativeViews
{
    /// <summary>
    /// The font and the colours of teletext on WPF, which the subtitles share.
    /// </summary>
    class NativeTeletextRendererRenderer
    {
        /// <summary>
        /// The eight teletext colours, by code 0-7.
        /// </summary>
        static readonly Brush[] _Colors =
        {
            Brushes.Black, Brushes.Red, Brushes.Lime, Brushes.Yellow,
            Brushes.Blue, Brushes.Magenta, Brushes.Cyan, Brushes.White
        };

        /// <summary>
        /// A fixed-width font, every character as wide as the others.
        /// </summary>
        public static Typeface CreateMonoSpaceFont(bool bold)
        {
            return new Typeface(new FontFamily("Consolas, Courier New"), FontStyles.Normal, bold ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal);
        }

        /// <summary>
        /// Black, red, green, yellow, blue, magenta, cyan or white for 0-7; white for another code.
        /// </summary>
        public static Brush GetColor(int code)
        {
            return code >= 0 && code < _Colors.Length ? _Colors[code] : Brushes.White;
        }
    }
}
