using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A panel of the window on a gradient background: its views stand one under another, or
    /// it holds one view (Content) that fills it. It is its own root: Root2 is the view that goes
    /// into the parent layout.
    /// </summary>
    public class GradientStackLayout2 : NativeStackLayout
    {
        public View Root2 { get { return this; } }

        /// <summary>
        /// The two flags (the callers pass both true or both false) choose nothing that the
        /// callers show, so they are not kept.
        /// </summary>
        public GradientStackLayout2(bool bFlag1, bool bFlag2)
        {
        }

        public void Add(View v)
        {
            Children.Add(v);
        }

        public void ClearChilds()
        {
            Children.Clear();
        }

        /// <summary>
        /// The one view of the panel, which fills it; null when it holds none.
        /// </summary>
        public View Content
        {
            get { return Children.Count == 1 ? Children[0] : null; }
            set
            {
                Children.Clear();
                if (value == null)
                    return;
                value.VerticalOptions = LayoutOptions.FillAndExpand;
                Children.Add(value);
            }
        }
    }
}
