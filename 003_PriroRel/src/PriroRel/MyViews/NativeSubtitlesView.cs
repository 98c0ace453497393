using CPC.Engines.Settings;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// Subtitles over the picture; its native renderer draws them, in the colours of the
    /// settings with a black outline.
    /// </summary>
    public class NativeSubtitlesView : View
    {
        /// <summary>
        /// What the native renderer does for the subtitles shown.
        /// </summary>
        public interface INativeSubtitlesView
        {
            /// <summary>
            /// Shows lines of text (one line per "\n") laid out for charsPerLine columns.
            /// </summary>
            void SetLines3(int charsPerLine, string lines);

            /// <summary>
            /// Shows a picture of bitmap subtitles; null clears them.
            /// </summary>
            void UpdateBitmap(BaseEngine.BitmapSubtitlesParams p);

            /// <summary>
            /// What a tap and a long press on the subtitles run.
            /// </summary>
            void SetLongPressEvent(NoPCL.SimpleEventHandler evClick, NoPCL.SimpleEventHandler evLong);

            void OnDestroy();
        }

        /// <summary>
        /// Set by the renderer once it shows the view.
        /// </summary>
        public INativeSubtitlesView Renderer;

        /// <summary>
        /// AVSettings.SubtitlesColor (ARGB).
        /// </summary>
        public static Color Subtitles_FontColor
        {
            get
            {
                uint c = AVSettings.SubtitlesColor;
                return Color.FromRgba((int)((c >> 16) & 0xFF), (int)((c >> 8) & 0xFF), (int)(c & 0xFF), (int)(c >> 24));
            }
        }

        public static readonly Color Subtitles_FontPerimeterColor = Color.Black;
    }
}
