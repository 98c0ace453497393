/*
 * Builds the row an empty list shows: one centred label in the second colour, padded by the list's
 * usual side and vertical borders.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The row of an empty list: its text, centred.
    /// </summary>
    class EmptyItemCell : MyListView.ListItemViewCellBase
    {
        public EmptyItemCell()
        {
            var layout = new StackLayout { Padding = new Thickness(UIC.Dimentions.LeftRightBorder, UIC.Dimentions.VerticalDivForElements) };
            var caption = new CaptionLabel { HorizontalTextAlignment = TextAlignment.Center, TextColor = ProgSharedRes.MyColors.SecondColor };
            // The text follows the bound item's Caption, such as "No channels" from the channel
            // list.
            caption.SetBinding(Label.TextProperty, nameof(MyListView.EmptyListItemModel.Caption));
            layout.Children.Add(caption);
            AfterConstructor(layout, false);
            View = layout;
        }
    }
}
