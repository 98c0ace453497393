// Stand-in for WPF (which can't run under Mono): the tooltip settings that the program's views
// give their WPF element. Under the stand-in host no WPF element is ever made, so nothing calls
// them; they are here for the views' methods that name them to load.
namespace System.Windows.Controls
{
    public static class ToolTipService
    {
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(object), typeof(ToolTipService));
        public static readonly DependencyProperty InitialShowDelayProperty = DependencyProperty.RegisterAttached("InitialShowDelay", typeof(int), typeof(ToolTipService));

        public static void SetToolTip(DependencyObject element, object value)
        {
            element.SetValue(ToolTipProperty, value);
        }

        public static void SetInitialShowDelay(DependencyObject element, int value)
        {
            element.SetValue(InitialShowDelayProperty, value);
        }
    }
}
