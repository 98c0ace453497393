/*
 * A Xamarin.Forms list cell type that adds nothing to the base ViewCell.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class MyViewCell : ViewCell
    {
        public MyViewCell()
        {

        }


    }
}
