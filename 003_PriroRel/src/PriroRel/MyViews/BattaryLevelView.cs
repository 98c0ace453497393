/*
 * Holds a battery level as a float and mirrors it into a bindable integer percentage, and passes
 * touches to an optional delegate.
 */
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    class BattaryLevelView : View
    {
        public  delegate void SimpleIntHandler(int valueOrMinus);
        public SimpleIntHandler Touch2;

        public BattaryLevelView(UIC.AppWindows.AppWindow appWindow)
        {
            BackgroundColor = ProgSharedRes.MyColors.Transparent;
        }

        public void OnTouch(int valueOrMinus)
        {
            // Without a Touch2 handler, touches are dropped.
            if (Touch2 != null)
            {
                Touch2(valueOrMinus);
            }
        }

        /// <summary>
        /// The bindable value is an int with a default of -1, and it is set only by the Value
        /// setter.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(propertyName: nameof(Value),
            returnType: typeof(int),
            declaringType: typeof(BattaryLevelView),
            defaultValue: -1, BindingMode.TwoWay);


        float _Value;

        public float Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
                // The bindable copy is value * 100 cut to an int, e.g. 0.756 becomes 75.
                SetValue(ValueProperty, (int)(value * 100f));// Value100
            }
        }
    }
}
