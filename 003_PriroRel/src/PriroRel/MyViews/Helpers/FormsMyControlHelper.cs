using Xamarin.Forms;

namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// Makes a Forms view one of the program's controls: its background, whether it takes focus,
    /// and whether pressing or focusing it shows.
    /// </summary>
    class FormsMyControlHelper
    {
        private readonly View _View;

        public bool IsPressEffect = true;
        public bool IsFocusEffect = true;

        public FormsMyControlHelper(View view, Color background)
        {
            _View = view;
            view.BackgroundColor = background;
        }

        public bool IsFocusable
        {
            get { return _View.IsTabStop; }
            set { _View.IsTabStop = value; }
        }
    }
}
