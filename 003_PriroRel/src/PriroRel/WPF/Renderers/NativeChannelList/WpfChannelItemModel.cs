using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PriroRel.Code;
using PriroRel.WPF.Code;
using UIC.ChannelList;

namespace PriroRel.WPF.Renderers.NativeChannelList
{
    /// <summary>
    /// A row of the native channel list, in the terms of the WPF row templates: brushes, the
    /// logo's bitmap and its margin, and the progress line's colours.
    /// </summary>
    internal class WpfChannelItemModel : ChannelItemBaseModel
    {
        /// <summary>
        /// Shared by every row; the list sets them.
        /// </summary>
        public static Brush g_ProgressBackColor;
        public static Brush g_ProgressValueColor;
        public static Thickness g_LogoMargin;

        public WpfChannelItemModel(CreateParams p, ChList.Node n) : base(p, n)
        {
        }

        public bool IsDescriptionVisible { get { return !string.IsNullOrEmpty(DescriptionText); } }
        public bool IsProgressVisible { get { return _bGuideProgressPresent; } }

        public Brush ProgressBackColor { get { return g_ProgressBackColor; } }
        public Brush ProgressValueColor { get { return g_ProgressValueColor; } }
        public Thickness LogoMargin { get { return g_LogoMargin; } }

        public Brush Background { get { return new SolidColorBrush(BackgroundColor.FormsColor2WPF()); } }
        public Brush CaptionBrush { get { return new SolidColorBrush(CaptionColor.FormsColor2WPF()); } }

        /// <summary>
        /// The channel's logo, or the picture of its kind; null when there is none.
        /// </summary>
        public ImageSource Logo
        {
            get
            {
                using (Stream s = ChListImages.GetLogoImageStream(_Node, IsNeedChannelLogo))
                {
                    if (s == null)
                        return null;
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = s;
                    image.EndInit();
                    image.Freeze();
                    return image;
                }
            }
        }

        public override void UpdateBackgroundColor()
        {
            base.UpdateBackgroundColor();
            OnPropertyChanged(nameof(Background));
            OnPropertyChanged(nameof(CaptionBrush));
        }
    }
}
