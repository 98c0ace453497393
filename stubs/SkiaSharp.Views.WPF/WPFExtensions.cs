// Stand-in for the SkiaSharp.Views.WPF package (not served here): only the WPF bitmap to
// SkiaSharp bitmap conversion this program calls.
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SkiaSharp.Views.WPF
{
    public static class WPFExtensions
    {
        /// <summary>
        /// Copies the pixels of a WPF bitmap into a new premultiplied BGRA SkiaSharp bitmap.
        /// </summary>
        public static SKBitmap ToSKBitmap(this BitmapSource bitmap)
        {
            var src = bitmap.Format == PixelFormats.Pbgra32 ? bitmap : new FormatConvertedBitmap(bitmap, PixelFormats.Pbgra32, null, 0);
            var result = new SKBitmap(new SKImageInfo(src.PixelWidth, src.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Premul));
            src.CopyPixels(new System.Windows.Int32Rect(0, 0, src.PixelWidth, src.PixelHeight), result.GetPixels(), result.ByteCount, result.RowBytes);
            return result;
        }
    }
}
