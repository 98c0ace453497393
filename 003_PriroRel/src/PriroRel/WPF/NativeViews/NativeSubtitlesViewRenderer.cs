/*
 * Draws subtitles into a WPF Image as a fresh DrawingImage on each redraw. The content is either
 * bitmap pieces placed by fractional coordinates, or text lines in a monospace font with an
 * outline effect, where characters 16 to 23 switch the text color. Callers push content through
 * UpdateBitmap or SetLines3. Both change state under lock(this) and then call MyInvalidate, which
 * takes the same lock to rebuild the image. Taps and long presses on the image are forwarded to
 * handlers set by SetLongPressEvent, and the font colors follow the AV settings change event.
 */
using Xamarin.Forms.Platform.WPF;
using PriroRel.MyViews;
using Xamarin.Forms;
using PriroRel.WPF.NativeViews.Helpers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PriroRel.WPF.Code;
using System;
using System.Collections.Generic;
using UIC;

namespace PriroRel.WPF.NativeViews
{
    class NativeSubtitlesViewRenderer : ViewRenderer<View, System.Windows.Controls.Image>, NativeSubtitlesView.INativeSubtitlesView
    {
        /// <summary>
        /// Raw subtitle text, possibly several lines, split by Tools.MyStrings.SplitLines when
        /// drawn.
        /// </summary>
        string _TextLines;
        /// <summary>
        /// Characters per line from the caller; 0 makes drawing assume 40.
        /// </summary>
        int _CharsPerLine;
        MyLongPressDetector _MyLongPressDetector;
        Typeface _Font;
        double _LeftBorder;

        NativeSubtitlesView _View;

        public System.Windows.Media.Brush Subtitles_FontColor;
        public System.Windows.Media.Brush Subtitles_FontPerimeterColor;

        //***********************************************
        public NativeSubtitlesViewRenderer()
        {
            _Font = NativeTeletextRendererRenderer.CreateMonoSpaceFont(false);
            _LeftBorder = UIC.Dimentions.LeftRightBorder;
        }

        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                _MyLongPressDetector.OnLongClick -= CallLongClick;
                _MyLongPressDetector.OnTouch -= CallShortClick;
                _MyLongPressDetector.DoneEvents();

                Subtitles_FontColor = null;
                Subtitles_FontPerimeterColor = null;

                CPC.Engines.Settings.AVSettings.OnSubtitlesColorChanged -= UpdateColors;
            }

            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new System.Windows.Controls.Image());

                    Control.Stretch = System.Windows.Media.Stretch.Fill;
                }

                _View = (NativeSubtitlesView)e.NewElement;
                _View.Renderer = this;

                // A new detector is created on each attach; the old one is unhooked and released
                // in the branch above.
                _MyLongPressDetector = new MyLongPressDetector(Control, 0);
                _MyLongPressDetector.OnLongClick += CallLongClick;
                _MyLongPressDetector.OnTouch += CallShortClick;

                // Brushes are built once right away, so the first draw has colors before any
                // settings change fires.
                UpdateColors();

                CPC.Engines.Settings.AVSettings.OnSubtitlesColorChanged += UpdateColors;
            }
        }


        //***********************************************
        void UpdateColors()
        {
            // Only the brushes are rebuilt here, without a redraw; DrawLine reads these fields, so
            // new colors show from the next MyInvalidate.
            Subtitles_FontColor             = new System.Windows.Media.SolidColorBrush(NativeSubtitlesView.Subtitles_FontColor.ToMediaColor());
            Subtitles_FontPerimeterColor    = new System.Windows.Media.SolidColorBrush(NativeSubtitlesView.Subtitles_FontPerimeterColor.ToMediaColor());
        }


        //***********************************************
        void CallLongClick(double x, double y)
        {
            if (_LongClick != null) _LongClick.Invoke();
        }


        //***********************************************
        void CallShortClick(double x, double y)
        {
            if (_Click != null) _Click.Invoke();
        }

        
        //***********************************************
        List<BaseEngine.BitmapSubtitlesParams> _Bitmaps = new List<BaseEngine.BitmapSubtitlesParams>();

        //***********************************************
        void DestoryBitmaps()
        {
            // Bitmap references are dropped before the list is cleared; callers hold the lock when
            // they call this.
            foreach (var p in _Bitmaps)
            {
                p.Bitmap = null;
            }
            _Bitmaps.Clear();
        }

        
        //***********************************************
        public void OnDestroy()
        {
            _Font = null;
            DestoryBitmaps();
        }


        //***********************************************
        public void UpdateBitmap(BaseEngine.BitmapSubtitlesParams p)
        {
            lock (this)
            {
                // A null parameter clears everything; a piece with ext false starts a new set; ext
                // true appends to the current set. For A (false), B (true), C (false), the list
                // goes [A], [A, B], [C].
                if ((p == null) || (p.ext == false))
                {
                    DestoryBitmaps();
                }

                if (p != null)
                {
                    _Bitmaps.Add(p);
                }
            }

            MyInvalidate();
        }


        //***********************************************
        public void SetLines3(int charsPerLine, string lines)
        {
            lock (this)
            {
                // Setting text always drops bitmaps; if some existed, the image must be redrawn
                // even when the text is unchanged.
                var f = (_Bitmaps.Count > 0);
                DestoryBitmaps();

                // With no bitmaps and identical text it returns early, so a new charsPerLine alone
                // does not redraw.
                if ((lines == _TextLines) && (f == false)) return;
                _TextLines = lines;
                _CharsPerLine = charsPerLine;
            }

            MyInvalidate();
        }


        //***********************************************
        NoPCL.SimpleEventHandler _Click;
        NoPCL.SimpleEventHandler _LongClick;

        //***********************************************
        public void SetLongPressEvent(NoPCL.SimpleEventHandler evClick, NoPCL.SimpleEventHandler evLong)
        {
            _Click = evClick;
            _LongClick = evLong;
        }

        
        //***********************************************
        public void MyInvalidate() 
        {
            double w = _View.Width;
            double h = _View.Height;

            // Without its own size, the view borrows its parent's positive size as size requests
            // and then returns without drawing; a parent that is not a View makes the cast throw,
            // the catch ignores it, and the method still returns. Drawing waits for a later call
            // with a real size.
            if ((w <= 0) || (h <= 0))
            {
                try
                {
                    double w2 = ((View)_View.Parent).Width;
                    double h2 = ((View)_View.Parent).Height;

                    if ((w2 > 0) && (h2 > 0))
                    {
                        w = w2;
                        h = h2;

                        _View.WidthRequest = w;
                        _View.HeightRequest = h;
                    }
                    else
                    {
                        return;
                    }
                }
                catch
                {

                }

                return;
            }

            lock (this)
            {
                // With neither text nor bitmaps, the image is cleared instead of drawing an empty
                // picture.
                if (string.IsNullOrEmpty(_TextLines) && (_Bitmaps.Count == 0))
                {
                    Control.Source = null;
                    return;
                }

                var drawingGroup = new DrawingGroup();

                using (DrawingContext dc = drawingGroup.Open())
                {
                    // A transparent w-by-h rectangle is drawn first so the drawing's bounds start
                    // at 0,0 and cover the whole area, keeping Stretch.Fill from scaling the
                    // content.
                    try
                    {
                        //Transparent
                        dc.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new System.Windows.Rect(0, 0, w, h));


                        // Bitmaps take precedence; text is drawn only when no bitmap pieces are
                        // held.
                        if (_Bitmaps.Count > 0)
                        {
                            foreach (var p in _Bitmaps)
                            {
                                var bitmap = (BitmapSource)p.Bitmap;
                                // Piece edges are fractions of the area, truncated to whole units:
                                // at 1280x720, Left 0.1, Right 0.9, Top 0.8 and Bottom 0.95 give
                                // rect (128, 576, 1024, 108).
                                var rect = new System.Windows.Rect((int)(w * p.Left), (int)(h * p.Top), (int)(w * (p.Right - p.Left)), (int)(h * (p.Bottom - p.Top)));

                                dc.DrawImage(bitmap, rect);
                            }
                        }
                        else
                        {
                            //---------------------------------

                            int charsPerLine = _CharsPerLine == 0 ? 40 : _CharsPerLine;

                            // The font size fills the width with the given character count, e.g.
                            // 1280 / 40 = 32, capped by MaxSubtitlesSize.
                            double fontSize = w / charsPerLine;
                            fontSize = Math.Min(fontSize, ProgSharedRes.OSDValues.Subtitles.MaxSubtitlesSize);
                            float fsc = 1;

                            // Five W characters in the UI window font are measured to estimate a
                            // full line, dw = width of one W times charsPerLine.
                            var FText = new FormattedText("WWWWW", System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(App.g_UiWindow.FontFamily.Source), fontSize, System.Windows.Media.Brushes.White, DisplayState.Density);
                            double dw = (FText.Width * charsPerLine) / 5;

                            var fontSize2 = fontSize;

                            var bl = _LeftBorder * 2;

                            // If the estimate does not fit between the two side borders (1 unit of
                            // slack), fsc shrinks the font so line plus borders fit 90% of the
                            // width. With w 1280, borders 20 and dw 1500, fsc = 1152 / 1520 ≈
                            // 0.758, and size 32 becomes about 24.3, after which dw is remeasured.
                            if (dw > w - bl + 1)
                            {
                                fsc = (float)(((float)w * 0.9f) / (dw + bl));
                                fontSize *= fsc;

                                var FText2 = new FormattedText("WWWWW", System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(App.g_UiWindow.FontFamily.Source), fontSize, System.Windows.Media.Brushes.White, DisplayState.Density);
                                dw = (FText2.Width * charsPerLine) / 5;
                            }

                            // The text block starts high enough for three lines at the scaled
                            // size, times the mono font's line spacing, plus one border above the
                            // bottom edge.
                            var height = h - (fontSize2 * _Font.FontFamily.LineSpacing * fsc * 3 + _LeftBorder);
                            // Lines are centered horizontally using the estimated line width, not
                            // each line's own width.
                            var x = (w - dw) / 2;

                            var textLines = Tools.MyStrings.SplitLines(_TextLines);

                            // One or two lines are moved down by one line height so short
                            // subtitles sit nearer the bottom; lines then advance by the font
                            // size.
                            if (textLines.Length <= 2) height += fontSize;

                            foreach (var line in textLines)
                            {
                                DrawLine(line, dc, x, height, fontSize);
                                height += fontSize;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while drawing is logged, and the image is then cleared
                        // rather than left half drawn.
                        CPC.UILog.Log("Subtitles drawing error " + ex.ToString());
                        drawingGroup = null;
                    }
                }

                Control.Source = drawingGroup == null ? null : new DrawingImage(drawingGroup);
            }
        }


        //***********************************************
        void DrawLine(string text, DrawingContext dc, double l, double h, double fontSize)
        {
            // i1 marks the start of the current text run; idx is where the next color code sits,
            // or the text length if there is none.
            int i1 = 0;
            int max = text.Length;
            int idx = 0;

            FormattedText FText;
            System.Windows.Media.Brush currentBrush = Subtitles_FontColor;


            while (idx < max)
            {
                idx = max;

                for (int i = i1; i < max; i++)
                {
                    char ch = text[i];
                    // Characters 16 to 23 are color codes; each one ends the current run.
                    if ((ch >= 16) && (ch <= 23))
                    {
                        idx = i;
                        break;
                    }
                }

                if (idx > i1)
                {
                    string s = text.Substring(i1, idx - i1);

                    FText = new FormattedText(s, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, _Font, fontSize, Subtitles_FontPerimeterColor, DisplayState.Density);

                    // The outline offset is 2 pixels in DIPs, or fontSize/15 if smaller; at font
                    // size 24 that is 1.6 when 2 pixels exceed it.
                    double b = Math.Min(DisplayState.PixelsToDip(2), fontSize / 15);

                    // Four copies in the perimeter brush at the corners of a b-by-b square form
                    // the outline, and the colored text is drawn once at its center (b/2, b/2).
                    dc.DrawText(FText, new System.Windows.Point(l, h));
                    dc.DrawText(FText, new System.Windows.Point(l + b, h));
                    dc.DrawText(FText, new System.Windows.Point(l + b, h + b));
                    dc.DrawText(FText, new System.Windows.Point(l, h + b));

                    FText = new FormattedText(s, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, _Font, fontSize, currentBrush, DisplayState.Density);


                    dc.DrawText(FText, new System.Windows.Point(l + b / 2, h + b / 2));

                    // The x position advances by the run's width, so the next run continues on the
                    // same line.
                    l += FText.Width;
                }

                if (idx < max)
                {
                    char ch = text[idx];
                    if ((ch >= 16) && (ch <= 23))
                    {
                        currentBrush = NativeTeletextRendererRenderer.GetColor(ch - 16);
                    }
                    // A code at the last position sets i1 to the length, so the loop ends without
                    // drawing an empty run.
                    i1 = idx + 1;
                }
            }
        }
    }
}// namespace
