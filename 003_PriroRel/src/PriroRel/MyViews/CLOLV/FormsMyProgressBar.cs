/*
 * Progress bar subclass that adds nothing to its MyProgressBar base.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews.CLOLV
{
    class FormsMyProgressBar : MyProgressBar
    {
        public FormsMyProgressBar()
        {
        }
        
    }
}
