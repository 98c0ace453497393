using System;

namespace BaseEngine
{
    /// <summary>
    /// A bitmap subtitle from the TV engine.
    /// </summary>
    public class BitmapSubtitlesParams
    {
        /// <summary>
        /// The engine's bitmap handle (HBITMAP).
        /// </summary>
        public IntPtr NativeBitmap;
    }
}
