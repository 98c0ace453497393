/*
 * Converts Forms colours, with channels from 0 to 1, into SkiaSharp byte colours.
 */
using SkiaSharp;
using Xamarin.Forms;

namespace PriroRel.MyViews.Skia
{
    static class MySkia
    {
        public static SKColor ToSkColor(Color c)
        {
            // Each channel is truncated: 0.5 gives 127.
            return new SKColor((byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255), (byte)(c.A * 255));
        }
    }
}
