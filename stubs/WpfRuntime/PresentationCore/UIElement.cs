// Stand-in for WPF (which can't run under Mono): the element events that the program's views
// hook once a WPF element exists. Under the stand-in host no WPF element is ever made, so
// nothing raises them.
namespace System.Windows
{
    public class UIElement
    {
#pragma warning disable CS0067
        public event Input.MouseEventHandler MouseEnter;
        public event Input.MouseEventHandler MouseLeave;
        public event Input.MouseButtonEventHandler MouseLeftButtonDown;
        public event Input.MouseButtonEventHandler MouseLeftButtonUp;
#pragma warning restore CS0067
    }
}

namespace System.Windows.Input
{
    public class MouseEventArgs : EventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
