using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A background view in the skin's gradient, for the panel it lies under.
    /// </summary>
    public class NativeGradientBackground : ContentView
    {
        /// <summary>
        /// Main: the skin's gradient, opaque. OSD and TopFilled: the gradient at the OSD's
        /// transparency; Top: the same fading out downwards, over the picture. LeftPanelOnlyLeft:
        /// at the menu's transparency. None: no background.
        /// </summary>
        public enum EBackgroundType { None, Main, OSD, Top, TopFilled, LeftPanelOnlyLeft }

        public EBackgroundType MyBackgroundType { get; private set; } = EBackgroundType.None;

        public NativeGradientBackground()
        {
            BackgroundColor = MyColors.Transparent;
        }

        /// <summary>
        /// The type's colours from top to bottom; null for None.
        /// </summary>
        public static Color[] GetColors(EBackgroundType type)
        {
            switch (type)
            {
                case EBackgroundType.Main:
                    return WFBackgroudManager.CreateGradientBackgroundColor(255);
                case EBackgroundType.OSD:
                case EBackgroundType.TopFilled:
                    return WFBackgroudManager.CreateGradientBackgroundColor(WFBackgroudManager.GetOsdTransparency());
                case EBackgroundType.Top:
                    Color[] c = WFBackgroudManager.CreateGradientBackgroundColor(WFBackgroudManager.GetOsdTransparency());
                    return new[] { c[0], c[1].MultiplyAlpha(0.5), c[2].MultiplyAlpha(0) };
                case EBackgroundType.LeftPanelOnlyLeft:
                    return WFBackgroudManager.CreateGradientBackgroundColor(WFBackgroudManager.GetLeftPanelTransparency());
            }
            return null;
        }

        /// <summary>
        /// A vertical brush of the type's colours; for None the default brush, under which the
        /// view's own colour shows.
        /// </summary>
        public static Brush CreateBrush(EBackgroundType type)
        {
            Color[] c = GetColors(type);
            if (c == null)
                return Brush.Default;
            var stops = new GradientStopCollection();
            for (int i = 0; i < c.Length; i++)
                stops.Add(new GradientStop(c[i], (float)i / (c.Length - 1)));
            return new LinearGradientBrush(stops, new Point(0, 0), new Point(0, 1));
        }

        /// <summary>
        /// The colours of the skin are read again when force is set, even for the same type.
        /// </summary>
        public void SetBackgroundType(EBackgroundType type, bool force)
        {
            if (type == MyBackgroundType && !force)
                return;
            MyBackgroundType = type;
            Background = CreateBrush(type);
        }
    }
}
