using System;
using System.Globalization;
using PriroRel.MyViews.Helpers;
using PriroRel.RightSideForms.Equalizer;
using ProgSharedRes;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.Managers;
using Xamarin.Forms;

namespace PriroRel.MyViews
{
    /// <summary>
    /// One band of the equalizer: its value on an upright slider over the band's range, and its
    /// frequency under it ("60", "1k", "16k"). A value the user sets goes to the owner: first to
    /// the engine's band, then to the user preset. With the focus, Up and Down move it by one.
    /// </summary>
    class EqBandView : Grid
    {
        public FormsMyControlHelper _FormsMyControlHelper;

        internal readonly Slider _Slider = new Slider { Minimum = -1, Maximum = 1 };
        readonly DescriptionLabel _Frequency = new DescriptionLabel();
        readonly IEqualizerIternalApi _Owner;
        readonly short _Index;
        bool _bSettingValue;

        public EqBandView(int frequency, IEqualizerIternalApi own, short index, AppWindow wnd)
        {
            _Owner = own;
            _Index = index;
            _FormsMyControlHelper = new FormsMyControlHelper(this, MyColors.Transparent) { IsFocusable = InputTypeManager.bRcPressent };
            _FormsMyControlHelper.MyKeyPress += OnKeyPress;

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Turned upright, the slider's width is the height of its row.
            _Slider.Rotation = -90;
            _Slider.MinimumTrackColor = MyColors.SecondColor;
            _Slider.ThumbColor = MyColors.MainColor;
            _Slider.HorizontalOptions = LayoutOptions.Center;
            _Slider.VerticalOptions = LayoutOptions.Center;
            _Slider.ValueChanged += Slider_ValueChanged;
            FrameworkConverter.GridAdd(this, _Slider, 0, 0);

            _Frequency.Text = FrequencyText(frequency);
            _Frequency.HorizontalOptions = LayoutOptions.Center;
            FrameworkConverter.GridAdd(this, _Frequency, 0, 1);

            SizeChanged += (s, e) =>
            {
                if (Height > 0)
                    _Slider.WidthRequest = Math.Max(0, Height - _Frequency.Height);
            };
        }

        /// <summary>
        /// Hz below 1000, else kHz: 60 gives "60", 1000 "1k", 12500 "12.5k".
        /// </summary>
        public static string FrequencyText(int hz)
        {
            return hz < 1000 ? hz.ToString(CultureInfo.InvariantCulture) : (hz / 1000.0).ToString("0.#", CultureInfo.InvariantCulture) + "k";
        }

        /// <summary>
        /// Shows the engine's value in the range min..max; the owner is not told.
        /// </summary>
        public void SetValue(short value, float min, float max)
        {
            _bSettingValue = true;
            try
            {
                // The slider refuses a minimum above its maximum, so the bound that moves away
                // from the other one is set first.
                if (max > _Slider.Maximum)
                {
                    _Slider.Maximum = max;
                    _Slider.Minimum = min;
                }
                else
                {
                    _Slider.Minimum = min;
                    _Slider.Maximum = max;
                }
                _Slider.Value = value;
            }
            finally
            {
                _bSettingValue = false;
            }
        }

        public short GetValue()
        {
            return (short)Math.Round(_Slider.Value);
        }

        void Slider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (_bSettingValue)
                return;
            _Owner.IEqualizerIternalApi_SetEqualizervalue(_Index, GetValue());
            _Owner.IEqualizerIternalApi_OnBandValueChange(_Index);
        }

        void OnKeyPress(object sender, UICKeyEventArgs args, ref bool handled)
        {
            int step;
            if (args.UpdatedKey == MyKeycode.DPAD_UP)
                step = 1;
            else if (args.UpdatedKey == MyKeycode.DPAD_DOWN)
                step = -1;
            else
                return;
            if (args.bIsDown)
                _Slider.Value = Math.Max(_Slider.Minimum, Math.Min(_Slider.Maximum, GetValue() + step));
            handled = true;
        }
    }
}
