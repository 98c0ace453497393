using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The background of a panel, coloured by the kind of panel.
    /// </summary>
    public class NativeGradientBackground : BoxView
    {
        /// <summary>
        /// OSD: a panel over the picture.
        /// </summary>
        public enum EBackgroundType { None, OSD }

        public EBackgroundType BackgroundType { get; private set; }

        public NativeGradientBackground()
        {
            Color = MyColors.Transparent;
        }

        /// <summary>
        /// Colours the background for type; the same type again changes nothing unless forced.
        /// </summary>
        public void SetBackgroundType(EBackgroundType type, bool force)
        {
            if (type == BackgroundType && !force)
                return;
            BackgroundType = type;
            Color = type == EBackgroundType.OSD ? MyColors.ButtonBackColor : MyColors.Transparent;
        }
    }
}
