// Stand-in for the LibVLCSharp.Forms package (not served here): the Forms video view that holds
// the LibVLC media player whose picture its platform renderer shows.
using Xamarin.Forms;

namespace LibVLCSharp.Forms.Shared
{
    public class VideoView : View
    {
        public static readonly BindableProperty MediaPlayerProperty = BindableProperty.Create(nameof(MediaPlayer),
            typeof(LibVLCSharp.Shared.MediaPlayer), typeof(VideoView));

        /// <summary>
        /// The player shown in this view; the renderer attaches its video output to the view.
        /// </summary>
        public LibVLCSharp.Shared.MediaPlayer MediaPlayer
        {
            get { return (LibVLCSharp.Shared.MediaPlayer)GetValue(MediaPlayerProperty); }
            set { SetValue(MediaPlayerProperty, value); }
        }
    }
}
