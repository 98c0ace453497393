using Xamarin.Forms;

namespace UIC.AppWindows
{
    /// <summary>
    /// Where the mouse pointer is over a window. The platform's window reports each move in the
    /// window's coordinates, in dip.
    /// </summary>
    public class PlatformDependedMouseApi
    {
        double _X = -1, _Y = -1;

        public void OnMouseMove(double x, double y)
        {
            _X = x;
            _Y = y;
        }

        /// <summary>
        /// The pointer's position {x, y} from the view's top left corner: the view's offsets up
        /// to the window's root are taken from the last position reported. Before any report it
        /// is {-1, -1}, outside every view.
        /// </summary>
        public double[] GetMousePosition(View v)
        {
            if (_X < 0 || _Y < 0)
                return new double[] { -1, -1 };
            double x = _X, y = _Y;
            for (VisualElement e = v; e != null; e = e.Parent as VisualElement)
            {
                x -= e.X;
                y -= e.Y;
            }
            return new double[] { x, y };
        }
    }
}
