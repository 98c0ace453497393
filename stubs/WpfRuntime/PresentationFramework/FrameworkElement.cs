// Stand-in for WPF (which can't run under Mono): the WPF element type that the program's views
// keep a field of. Nothing here draws; under the stand-in host no WPF element is ever made.
namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
    }
}
