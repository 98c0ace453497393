using PriroRel.MyViews.Helpers;
using ProgSharedRes;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// A grid that takes focus unless made with false.
    /// </summary>
    public class FocusableGrid : Grid
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        public FocusableGrid() : this(true)
        {
        }

        public FocusableGrid(bool isFocusable)
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent)
            {
                IsFocusable = isFocusable
            };
        }
    }

    /// <summary>
    /// A stack layout that takes focus unless made with false.
    /// </summary>
    public class FocusableStackLayout : StackLayout
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        public FocusableStackLayout() : this(true)
        {
        }

        public FocusableStackLayout(bool isFocusable)
        {
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent)
            {
                IsFocusable = isFocusable
            };
        }
    }
}
