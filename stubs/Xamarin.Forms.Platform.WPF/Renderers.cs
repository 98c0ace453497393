// Stand-in for the Xamarin.Forms.Platform.WPF package (not served here): the renderer base
// classes that join a Forms element to its WPF control, and the window that hosts a Forms
// application, with only the members this program calls.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Xamarin.Forms.Platform.WPF
{
    public interface IVisualElementRenderer
    {
        void SetElement(VisualElement element);
        FrameworkElement GetNativeElement();
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public static class Platform
    {
        static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer",
            typeof(IVisualElementRenderer), typeof(Platform), null);

        /// <summary>
        /// The renderer that shows the element, or null while it has none.
        /// </summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return (IVisualElementRenderer)element.GetValue(RendererProperty);
        }

        internal static void SetRenderer(VisualElement element, IVisualElementRenderer renderer)
        {
            element.SetValue(RendererProperty, renderer);
        }

        /// <summary>
        /// The platform shows the application's main page: each element of it, and each one added
        /// later, takes part in measure and layout.
        /// </summary>
        public static void SetApplication(Application application)
        {
            application.DescendantAdded += (s, e) => Enable(e.Element);
            Enable(application);
        }

        static void Enable(Element element)
        {
            var v = element as VisualElement;
            if (v != null)
                v.IsPlatformEnabled = true;
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }
    }

    /// <summary>
    /// Names the renderer that shows a Forms element type on WPF.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class VisualElementExtensions
    {
        public static IVisualElementRenderer GetRenderer(this VisualElement self)
        {
            return Platform.GetRenderer(self);
        }
    }

    /// <summary>
    /// The WPF window that shows a Forms application's main page. The stand-in lays the page out
    /// (Platform.SetApplication); it draws nothing.
    /// </summary>
    public class FormsApplicationPage : Window
    {
        protected Application Application { get; private set; }

        public void LoadApplication(Application application)
        {
            Application = application;
            Platform.SetApplication(application);
        }
    }

    /// <summary>
    /// Keeps a Forms view and the WPF control that shows it. SetElement attaches the view: the
    /// renderer then hears the view's property changes through OnElementPropertyChanged.
    /// </summary>
    public class ViewRenderer<TElement, TNativeElement> : IVisualElementRenderer
        where TElement : View where TNativeElement : FrameworkElement
    {
        public TElement Element { get; private set; }
        public TNativeElement Control { get; private set; }

        public FrameworkElement GetNativeElement() => Control;

        public void SetElement(VisualElement element)
        {
            TElement oldElement = Element;
            Element = (TElement)element;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= OnElementPropertyChanged;
                Platform.SetRenderer(oldElement, null);
            }
            if (Element != null)
            {
                Element.PropertyChanged += OnElementPropertyChanged;
                Platform.SetRenderer(Element, this);
            }
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected void SetNativeControl(TNativeElement control)
        {
            Control = control;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    /// <summary>
    /// Shows a Forms ScrollView in a WPF ScrollViewer that scrolls the way the view's orientation
    /// says.
    /// </summary>
    public class ScrollViewRenderer : ViewRenderer<ScrollView, ScrollViewer>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ScrollView> e)
        {
            if (e.NewElement != null)
            {
                if (Control == null)
                    SetNativeControl(new ScrollViewer());
                bool vertical = e.NewElement.Orientation != ScrollOrientation.Horizontal;
                bool horizontal = e.NewElement.Orientation != ScrollOrientation.Vertical;
                Control.VerticalScrollBarVisibility = vertical ? System.Windows.Controls.ScrollBarVisibility.Auto : System.Windows.Controls.ScrollBarVisibility.Disabled;
                Control.HorizontalScrollBarVisibility = horizontal ? System.Windows.Controls.ScrollBarVisibility.Auto : System.Windows.Controls.ScrollBarVisibility.Disabled;
            }
            base.OnElementChanged(e);
        }
    }
}
