using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A vertical stack over a gradient background; Root2 is the view to put in a layout.
    /// </summary>
    public class GradientStackLayout2
    {
        public readonly Grid Root2 = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
        private readonly NativeGradientBackground _Background = new NativeGradientBackground();
        private readonly StackLayout _Stack = new StackLayout { Spacing = 0 };

        /// <summary>
        /// The layout fills its parent's width and height where fillWidth and fillHeight are set;
        /// otherwise it takes its content's size.
        /// </summary>
        public GradientStackLayout2(bool fillWidth, bool fillHeight)
        {
            Root2.HorizontalOptions = fillWidth ? LayoutOptions.FillAndExpand : LayoutOptions.Start;
            Root2.VerticalOptions = fillHeight ? LayoutOptions.FillAndExpand : LayoutOptions.Start;
            Root2.Children.Add(_Background);
            Root2.Children.Add(_Stack);
        }

        public void Add(View view)
        {
            _Stack.Children.Add(view);
        }

        public void SetBackgroundType(NativeGradientBackground.EBackgroundType type, bool force)
        {
            _Background.SetBackgroundType(type, force);
        }

        public Thickness Padding
        {
            get { return _Stack.Padding; }
            set { _Stack.Padding = value; }
        }

        public bool IsVisible
        {
            get { return Root2.IsVisible; }
            set { Root2.IsVisible = value; }
        }

        public LayoutOptions HorizontalOptions
        {
            get { return Root2.HorizontalOptions; }
            set { Root2.HorizontalOptions = value; }
        }
    }
}
