using Xamarin.Forms;

namespace UIC
{
    /// <summary>
    /// Where the picture of the TV stands: in a grid, and inside it by a margin.
    /// </summary>
    public interface ITvPosition
    {
        void ITvPosition_Set(Grid parent);
        void ITvPosition_Reset();
        void ITvPosition_SetMargin(Thickness m);
    }
}
