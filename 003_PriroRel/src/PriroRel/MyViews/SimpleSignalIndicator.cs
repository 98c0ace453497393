/*
 * Transparent signal indicator with two bindable integers, a signal value and a lock state, at a
 * fixed height.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class SimpleSignalIndicator : View
    {
        /// <summary>
        /// The field is named ValueProperty, but the property is registered under the name
        /// Value100, so bindings use Value100. Both properties default to -1.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(propertyName: nameof(Value100),
            returnType: typeof(int),
            declaringType: typeof(SimpleSignalIndicator),
            defaultValue: -1, BindingMode.TwoWay);

        public int Value100
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Two-way integer, default -1; its meaning is decided by the renderer.
        /// </summary>
        public static readonly BindableProperty LockedOrMinusProperty =
        BindableProperty.Create(propertyName: nameof(LockedOrMinus),
            returnType: typeof(int),
            declaringType: typeof(SimpleSignalIndicator),
            defaultValue: -1, BindingMode.TwoWay);

        public int LockedOrMinus
        {
            get { return (int)GetValue(LockedOrMinusProperty); }
            set { SetValue(LockedOrMinusProperty, value); }
        }

        /// <summary>
        /// Twice the EPG duration line height; the constructor uses it as the requested height.
        /// </summary>
        public static double FixedHeight
        {
            get
            {
                return UIC.Dimentions.EpgDurationLineHeight * 2f;
            }
        }

        public SimpleSignalIndicator()
        {
            HorizontalOptions = LayoutOptions.Fill;
            VerticalOptions = LayoutOptions.Center;
            HeightRequest = FixedHeight;
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
        }
    }
}
