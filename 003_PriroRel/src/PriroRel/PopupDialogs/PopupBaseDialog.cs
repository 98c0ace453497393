using System;
using PriroRel.FtvAppWindows;
using PriroRel.MyViews;
using ProgSharedRes;
using UIC;
using UIC.AppWindows;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A dialog over the window. It covers the window's root grid (the popup layer of
    /// PanelsLayoutManagerForms) with a transparent layer holding its frame; a tap on the layer
    /// beside the frame closes it. Shown, it goes on top of PopupDialogsManager's stack; closed, it
    /// leaves the stack and the focus goes back to the view that had it before.
    /// </summary>
    public class PopupBaseDialog : ContentView
    {
        public readonly AppWindow OwnerAppWindow;

        /// <summary>
        /// Set once the dialog began to close.
        /// </summary>
        public bool bDisappearing { get; private set; }

        protected readonly Frame _Frame = new Frame();
        readonly AbsoluteLayout _Layer = new AbsoluteLayout();

        /// <summary>
        /// Where the frame's top left corner goes in the window; null centres it.
        /// </summary>
        Point? _Anchor;

        /// <summary>
        /// The frame's top never goes above this.
        /// </summary>
        double _MinTop;

        View _FocusBefore;
        bool _bShown;

        public PopupBaseDialog(AppWindow wnd)
        {
            OwnerAppWindow = wnd;

            _Frame.Padding = new Thickness(1);
            _Frame.HasShadow = false;
            _Frame.CornerRadius = 0;
            _Frame.BorderColor = MyColors.SecondColor;
            _Frame.BackgroundColor = MyColors.ButtonBackColor;
            // A tap on the frame stays in the frame, so only a tap beside it closes the dialog.
            _Frame.GestureRecognizers.Add(new TapGestureRecognizer());
            _Layer.Children.Add(_Frame);

            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Close();
            _Layer.GestureRecognizers.Add(tap);
            _Layer.BackgroundColor = MyColors.Transparent;

            Content = _Layer;
            SizeChanged += (s, e) => UpdateSize();
        }

        /// <summary>
        /// Puts content in the frame and the dialog over the window, at anchor (window
        /// coordinates, the frame's top not above minTop) or centred for null, and remembers the
        /// view that has the focus. False when the dialog was shown before or its window has no
        /// popup layer; then nothing is shown.
        /// </summary>
        protected bool ShowPopup(View content, Point? anchor, double minTop = 0)
        {
            var wnd = OwnerAppWindow as AppWindowForms;
            if (_bShown || wnd == null || wnd.FtvPanelsLayout == null)
                return false;
            _bShown = true;
            _Frame.Content = content;
            _Anchor = anchor;
            _MinTop = minTop;
            _FocusBefore = FindFocused(wnd.Content);

            wnd.FtvPanelsLayout.AddPopupDialog(this);
            PopupDialogsManager.OnOpen(this);
            UpdateSize();
            return true;
        }

        /// <summary>
        /// Takes the dialog off the window; a dialog not shown or already closing stays as it is.
        /// </summary>
        public virtual void Close()
        {
            if (!_bShown || bDisappearing)
                return;
            bDisappearing = true;
            (OwnerAppWindow as AppWindowForms).FtvPanelsLayout.RemovePopupDialog(this);
            PopupDialogsManager.OnClose(this, _FocusBefore);
        }

        /// <summary>
        /// Closes the dialog leaving the focus where it is: to the dialog below, if one is open.
        /// </summary>
        protected void CloseWithoutReturningFocus()
        {
            _FocusBefore = null;
            Close();
        }

        /// <summary>
        /// Places the frame again for the window's size and the frame's content: at its anchor
        /// moved left and up as far as needed to stay in the window, or centred.
        /// </summary>
        public virtual void UpdateSize()
        {
            double w = Width > 0 ? Width : OwnerAppWindow.DisplayState.ScreenWidthDip;
            double h = Height > 0 ? Height : OwnerAppWindow.DisplayState.ScreenHeightDip;
            if (w <= 0 || h <= 0 || _Frame.Content == null)
                return;

            Size size = _Frame.Measure(w, h, MeasureFlags.None).Request;
            double fw = Math.Min(size.Width, w);
            double fh = Math.Min(size.Height, h - _MinTop);
            AbsoluteLayout.SetLayoutBounds(_Frame, PlaceFrame(w, h, fw, fh));
        }

        protected virtual Rectangle PlaceFrame(double w, double h, double fw, double fh)
        {
            if (_Anchor == null)
                return new Rectangle((w - fw) / 2, (h - fh) / 2, fw, fh);
            double x = Math.Max(0, Math.Min(_Anchor.Value.X, w - fw));
            double y = Math.Max(_MinTop, Math.Min(_Anchor.Value.Y, h - fh));
            return new Rectangle(x, y, fw, fh);
        }

        /// <summary>
        /// The frame's place in the window.
        /// </summary>
        protected Rectangle FrameBounds { get { return AbsoluteLayout.GetLayoutBounds(_Frame); } }

        /// <summary>
        /// Whether the dialog holds a text box (an entry or an editor).
        /// </summary>
        public virtual bool IsTextBoxPresent()
        {
            return FindFirst(this, e => e is InputView) != null;
        }

        protected void RequestFocus(View v)
        {
            (OwnerAppWindow as AppWindowForms).FocusManager.DoAsyncRequestFocus(v);
        }

        /// <summary>
        /// The most a list in a dialog is high: two thirds of the window.
        /// </summary>
        protected double MaxListHeight
        {
            get
            {
                double h = Height > 0 ? Height : OwnerAppWindow.DisplayState.ScreenHeightDip;
                return h * 2 / 3;
            }
        }

        /// <summary>
        /// A row of a list in a dialog: a picture (imageID of the program's images, or none), the
        /// text, and a '>' when choosing it opens more. A marked row has the focus colour.
        /// A tap runs onClick.
        /// </summary>
        protected FocusableGrid CreateRow(string text, string imageID, bool marked, bool opensMore, Action onClick)
        {
            var row = new FocusableGrid();
            row.HeightRequest = Dimentions.ToolBarButtonSize;
            row.Padding = new Thickness(Dimentions.LeftRightBorder, 0);
            row.ColumnSpacing = Dimentions.ButtonsDiv;
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = Dimentions.Font_Large });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            if (marked)
                row.BackgroundColor = MyColors.FocusedColor;

            if (!string.IsNullOrEmpty(imageID))
            {
                var image = new Image
                {
                    Source = ImageSource.FromFile(UIImagesManager.UIImagesID2ImageSourceFromFileWithPath(imageID)),
                    HeightRequest = Dimentions.Font_Large,
                    VerticalOptions = LayoutOptions.Center
                };
                row.GridAdd(image, 0, 0);
            }
            var label = new MyLabel
            {
                Text = text,
                FontSize = Dimentions.Font_Medium,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            row.GridAdd(label, 1, 0);
            if (opensMore)
                row.GridAdd(new MyLabel { Text = ">", FontSize = Dimentions.Font_Medium, VerticalTextAlignment = TextAlignment.Center }, 2, 0);

            row._FormsMyControlHelper.Click += onClick;
            return row;
        }

        /// <summary>
        /// rows under an optional caption, scrolled when they are higher than MaxListHeight.
        /// </summary>
        protected View CreateList(string caption, View rows, int rowCount, double width)
        {
            var scroll = new ScrollView
            {
                Content = rows,
                HeightRequest = Math.Min(rowCount * Dimentions.ToolBarButtonSize, MaxListHeight)
            };
            var stack = new StackLayout { Spacing = 0, WidthRequest = width };
            if (!string.IsNullOrEmpty(caption))
            {
                stack.Children.Add(new CaptionLabel
                {
                    Text = caption,
                    Margin = new Thickness(Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements),
                    LineBreakMode = LineBreakMode.TailTruncation
                });
            }
            stack.Children.Add(scroll);
            return stack;
        }

        /// <summary>
        /// The width of a list dialog: 400, less on a narrow window.
        /// </summary>
        protected double ListWidth
        {
            get
            {
                double w = Width > 0 ? Width : OwnerAppWindow.DisplayState.ScreenWidthDip;
                return Math.Min(400, w * 0.9);
            }
        }

        static View FindFocused(Element root)
        {
            return FindFirst(root, e => e is View v && v.IsFocused) as View;
        }

        static Element FindFirst(Element e, Func<Element, bool> test)
        {
            if (e == null)
                return null;
            if (test(e))
                return e;
            foreach (Element child in ((IElementController)e).LogicalChildren)
            {
                Element found = FindFirst(child, test);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
