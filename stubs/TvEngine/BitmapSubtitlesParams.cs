// Stand-in for the TV engine (a host that can't be had here): a picture of subtitles, as the
// engine's decoder hands it to the user interface.
using System;

namespace BaseEngine
{
    /// <summary>
    /// One picture of bitmap subtitles and where it goes: its bounds are fractions of the
    /// picture's width and height (Left 0.1, Right 0.9 is the middle 80%).
    /// </summary>
    public class BitmapSubtitlesParams
    {
        /// <summary>
        /// The bitmap as the decoder made it (a Windows HBITMAP).
        /// </summary>
        public IntPtr NativeBitmap;

        /// <summary>
        /// The bitmap made into the platform's picture; null once it is dropped.
        /// </summary>
        public object Bitmap;

        /// <summary>
        /// True when the picture adds to those shown; false when it replaces them.
        /// </summary>
        public bool ext;

        public double Left;
        public double Top;
        public double Right;
        public double Bottom;
    }
}
