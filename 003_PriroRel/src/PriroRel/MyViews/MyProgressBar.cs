/*
 * Declares a transparent progress view with a bindable 0-based integer value, filling the width at
 * a fixed line height.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class MyProgressBar : View
    {
        /// <summary>
        /// Two-way bindable integer with a default of 0.
        /// </summary>
        public static readonly BindableProperty Value100Property =
            BindableProperty.Create(propertyName: nameof(Value100),
                returnType: typeof(int),
                declaringType: typeof(MyProgressBar),
                defaultValue: 0, BindingMode.TwoWay);

        public int Value100
        {
            get { return (int)GetValue(Value100Property); }
            set { SetValue(Value100Property, value); }
        }

        public MyProgressBar()
        {
            HorizontalOptions = LayoutOptions.Fill;
            VerticalOptions = LayoutOptions.Center;
            // The height comes from the same dimension as the EPG duration line.
            HeightRequest = UIC.Dimentions.EpgDurationLineHeight;
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
        }
    }
}
