/*
 * Draws a horizontal signal-level bar inside a Grid. An outline rectangle fills the grid with a
 * one-pixel stroke, and a left-aligned front rectangle inside it gets a width proportional to
 * Value100, filled with a red-to-green gradient. The outline switches from the third color to the
 * main color while LockedOrMinus is positive. Value and lock state are cached in fields, and
 * MyInvalidate redraws only when one of them changes, when the view is resized, or on attach.
 */
using UIC;
using NativeSimpleSignalIndicator = PriroRel.MyViews.SimpleSignalIndicator;
using System;
using System.Windows.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;
using PriroRel.MyViews;
using PriroRel.WPF.Code;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PriroRel.WPF.NativeViews
{
    class NativeSimpleSignalIndicatorRenderer : ViewRenderer<View, System.Windows.Controls.Grid>
    {
        /// <summary>
        /// Inset applied on every side of both rectangles and subtracted twice from the view width
        /// in MyInvalidate.
        /// </summary>
        double _Div;

        //***********************************************
        System.Windows.Shapes.Rectangle _BackRectangle;
        System.Windows.Shapes.Rectangle _FrontRectangle;
        System.Windows.Media.Color _Color;
        System.Windows.Media.Color _MainColor;

        /// <summary>
        /// Cached copies of the view's Value100 and LockedOrMinus, used to skip redraws when a
        /// property event brings no change.
        /// </summary>
        int _Value;
        int _Locked;
        NativeSimpleSignalIndicator _View;


        //***********************************************
        public NativeSimpleSignalIndicatorRenderer()
        {
            _Color = ProgSharedRes.MyColors.ThirdColor.FormsColor2WPF();
            _MainColor = ProgSharedRes.MyColors.MainColor.FormsColor2WPF();
        }




        //***********************************************
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            var viewOld = e.OldElement;
            var view = e.NewElement;

            if (viewOld != null)
            {
                // The size subscription belongs to the previous view held in _View, so it is
                // removed before _View is replaced.
                _View.SizeChanged -= _View_SizeChanged;
            }

            if (view != null)
            {
                _View = (NativeSimpleSignalIndicator)view;

                // The shapes are built only once; a reattach reuses them, moves the size
                // subscription and takes the new view's value and lock below.
                if (Control == null)
                {
                    SetNativeControl(new System.Windows.Controls.Grid());

                    Control.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Control.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

                    _BackRectangle = new System.Windows.Shapes.Rectangle();
                    _BackRectangle.DataContext = Element;
                    
                    // One physical pixel in device-independent units, used as the outline
                    // thickness.
                    float penSize = DisplayState.PixelsToDip(1);

                    _BackRectangle.Stroke = new System.Windows.Media.SolidColorBrush(_Color);

                    _BackRectangle.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    _BackRectangle.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    _BackRectangle.Margin = new System.Windows.Thickness(_Div);
                    _BackRectangle.StrokeThickness = penSize;

                    Control.Children.Add(_BackRectangle);
                    
                    _FrontRectangle = new System.Windows.Shapes.Rectangle();
                    _FrontRectangle.DataContext = Element;

                    _FrontRectangle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    _FrontRectangle.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    // The fill is inset by one more pen width than the outline so it sits inside
                    // the stroke.
                    _FrontRectangle.Margin = new System.Windows.Thickness(_Div + penSize);

                    Control.Children.Add(_FrontRectangle);
                }

                _View.SizeChanged += _View_SizeChanged;
                _Value = _View.Value100;
                _Locked = _View.LockedOrMinus;
                MyInvalidate();
            }
        }


        //***********************************************
        void _View_SizeChanged(object sender, EventArgs e)
        {
            MyInvalidate();
        }


        //***********************************************
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == NativeSimpleSignalIndicator.ValueProperty.PropertyName)
            {
                var view = (NativeSimpleSignalIndicator)Element;

                if (_Value != view.Value100)
                {
                    _Value = view.Value100;
                    MyInvalidate();
                }
            }
            
            if (e.PropertyName == NativeSimpleSignalIndicator.LockedOrMinusProperty.PropertyName)
            {
                var view = (NativeSimpleSignalIndicator)Element;

                if (_Locked != view.LockedOrMinus)
                {
                    _Locked = view.LockedOrMinus;
                    MyInvalidate();
                }
            }
        }


        //***********************************************
        public void MyInvalidate() 
        {
            // No redraw happens until the view is attached and has a real positive width; until
            // then the shapes keep their previous state.
            if (_View == null) return;

            if (double.IsNaN(_View.Width))
            {
                return;
            }

            if (_View.Width <= 0) return;

            //--------------------
            double w = _View.Width - _Div * 2;

            // Float division keeps the fraction: with width 200, inset 0 and Value100 45, w2 = 200
            // * 0.45 = 90.
            double w2 = w * (_Value / 100F);
            
            // Clamping keeps values above 100 or below 0 inside the bar, from zero to full width.
            if (w2 > w) w2 = w;

            if (w2 < 0) w2 = 0;
            
            _FrontRectangle.Width = w2;

            w *= 0.7f;

            // The brush uses relative units of the front rectangle, so the end point w/width
            // places green at 70% of the full bar: for w 200 and width 90, 140/90 ≈ 1.56, so a 45%
            // bar shows only about the first 64% of the red-to-green ramp.
            _FrontRectangle.Fill = new System.Windows.Media.LinearGradientBrush(System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Green, new System.Windows.Point(0, 0), new System.Windows.Point(w / _FrontRectangle.Width, 0));

            // Each redraw rebuilds the outline brush, so a lock change takes effect in the same
            // pass as a value change.
            _BackRectangle.Stroke = new System.Windows.Media.SolidColorBrush(_Locked > 0? _MainColor: _Color);
        }
    }
}// namespace
