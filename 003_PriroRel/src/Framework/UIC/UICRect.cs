/*
 * Holds a rectangle's position and size in dip as four plain, writable double fields.
 */
namespace UIC
{
    /// <summary>
    /// A rectangle in dip.
    /// </summary>
    public struct UICRect
    {
        public double Left, Top, Width, Height;

        /// <summary>
        /// Takes the position first and then the size, in the order of the fields.
        /// </summary>
        public UICRect(double left, double top, double width, double height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
    }
}
