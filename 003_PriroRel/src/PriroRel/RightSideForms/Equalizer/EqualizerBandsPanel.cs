/*
 * Lays out one vertical EqBandView per equalizer frequency as equal-width grid columns, and fills
 * them with the engine's current gains. Init builds the bands from Main.GetEqualizer. UpdateValues
 * refreshes the gains, and builds the bands first if none exist yet. The owner
 * IEqualizerIternalApi is kept so that the edge bands can hand remote-control focus back to it.
 * SaveUserValues copies the band values into options as the user preset.
 */
using System;
using System.Collections.Generic;
using CPC.Engines;
using UIC.Actions;
using UIC.AppWindows;
using static UIC.Dimentions;
using UIC.Helpers;
using UIC.Managers;
using UIC.PlatformDepended.API;

namespace PriroRel.RightSideForms.Equalizer
{
    class EqualizerBandsPanel : Xamarin.Forms.Grid
    {
        private IEqualizerIternalApi _Owner;

        private UIC.AppWindows.AppWindow OwnerAppWindow;

        private List<PriroRel.MyViews.EqBandView> _Bands = new List<MyViews.EqBandView>();
        public EqualizerBandsPanel(UIC.AppWindows.AppWindow wnd)
        {
            OwnerAppWindow = wnd;

            this.SizeChanged += delegate (object sender, EventArgs e)
            {
                OnLayoutChange();
            };
        }
        /// <summary>
        /// Column spacing is a tenth of each band's share of the inner width, with the share capped
        /// at 80. For example, width 600, padding 20+20 and 5 bands gives 560/5 = 112, capped to
        /// 80, so spacing is 8.
        /// </summary>
        private void OnLayoutChange()
        {
            if (_Bands.Count == 0)
                return;

            if (Width <= 0)
                return;

            double borders = (Width - Padding.Left - Padding.Right) / _Bands.Count;
            borders = Math.Min(80, borders);

            this.ColumnSpacing = borders / 10;
        }
        public void FocusOnFirstBand()
        {
            if (_Bands.Count > 0)
                (OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoRequestFocus(_Bands[0]);
        }

        /// <summary>
        /// Columns are cleared but _Bands is not, so the band list only grows here. UpdateValues
        /// calls Init only while _Bands is empty.
        /// </summary>
        public void Init(IEqualizerIternalApi own)
        {
            _Owner = own;

            bool pffIsFake;
            var eq = Main.GetEqualizer(false, out pffIsFake);

            this.ColumnDefinitions.Clear();

            if (eq != null)
            {
                List<int> bands = eq.GetBandsFreq();
                if (bands != null && bands.Count > 0)
                {
                    // Each band gets its position i as a short index and one star column, so all
                    // bands share the width equally.
                    for (short i = 0, count = (short)bands.Count; i < count; i++)
                    {
                        this.ColumnDefinitions.Add(new Xamarin.Forms.ColumnDefinition()
                        {
                            Width = Xamarin.Forms.GridLength.Star,
                        });

                        var b = new MyViews.EqBandView(bands[i], own, i, OwnerAppWindow)
                        {
                            VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                            IsVisible = true,
                            Margin = new Xamarin.Forms.Thickness(0, VerticalGroupsDiv, 0, LeftRightBorder),
                        };

                        FrameworkConverter.GridAdd(this, b, i, 0);

                        _Bands.Add(b);
                    }

                    // The key hooks are attached only when a remote control is present. They let
                    // Left on the first band and Right on the last band leave the band row.
                    if (UIC.Managers.InputTypeManager.bRcPressent && _Bands.Count > 0)
                    {
                        _Bands[0]._FormsMyControlHelper.MyKeyPress += FirstBandMyKeyPress;
                        _Bands[_Bands.Count - 1]._FormsMyControlHelper.MyKeyPress += LastBandMyKeyPress;
                    }

                    // This runs only after at least one band was added, so UpdateValues sees a
                    // non-empty _Bands and does not call Init again.
                    OnLayoutChange();
                    UpdateValues(own);
                }
            }
        }
        public void FirstBandMyKeyPress(object sender, UICKeyEventArgs args, ref bool handled)
        {

            if (args.Key == MyKeycode.DPAD_LEFT)
            {
                // Only the first press of a held Left moves the focus out. handled is set for
                // repeats too, so holding Left never passes past the first band.
                if (args.RepeatCount0ForFirst == 0 && args.bIsDown)
                {
                    UiSounds.PlayLeft();
                    _Owner.IEqualizerIternalApi_FocusFromBands(false);
                }
                handled = true;
            }
        }
        public void LastBandMyKeyPress(object sender, UICKeyEventArgs args, ref bool handled)
        {

            if (args.Key == MyKeycode.DPAD_RIGHT)
            {
                // Unlike the first band, every down event is acted on here, including
                // auto-repeats.
                if (args.bIsDown)
                {
                    UiSounds.PlayRight();
                    _Owner.IEqualizerIternalApi_FocusFromBands(true);
                }
                handled = true;
            }
        }
        public void OnDestroy()
        {
        }

        /// <summary>
        /// preamp and postamp are handed to every band as floats alongside its own gain.
        /// </summary>
        public void UpdateValues(IEqualizerIternalApi own)
        {
            short preamp = 0;
            short postamp = 0;

            List<short> eqValues = null;

            bool bIsFakeEmpty;
            var s = Main.GetEqualizer(false, out bIsFakeEmpty);
            if (s != null)
                eqValues = s.GetBandsValues(out preamp, out postamp);


            if (eqValues != null && _Bands.Count == 0)
                Init(own);

            // When there are no values, or their count does not match the bands, every band is
            // shown as 0 with the fixed pair -1 and 1 in place of preamp and postamp.
            if (eqValues == null || eqValues.Count != _Bands.Count)
            {
                for (int i = 0; i < _Bands.Count; i++)
                    _Bands[i].SetValue(0, -1, 1);
            }
            else
            {

                float pre = preamp;
                float post = postamp;
                for (int i = 0; i < _Bands.Count; i++)
                    _Bands[i].SetValue(eqValues[i], pre, post);
            }
        }

        public void Show(IEqualizerIternalApi own, bool v)
        {
            this.IsVisible = v;

            if (v)
                UpdateValues(own);

            if (v && UIC.Managers.InputTypeManager.bRcPressent && _Bands.Count > 0)
                _Bands[0].Focus();
        }

        /// <summary>
        /// Values are stored in band order, so index i in the preset matches band i.
        /// </summary>
        public void SaveUserValues()
        {
            List<short> values = new List<short>();

            foreach (var b in _Bands)
            {
                values.Add(b.GetValue());
            }
            UIC.Options.UserPresetValues = values;
        }

        public void DoLeftKey()
        {
            if (_Bands.Count > 0)
            {
                _Bands[0].Focus();
            }
        }
        public void DoRightKey()
        {
            if (_Bands.Count > 0)
            {
                (OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoRequestFocus(_Bands[_Bands.Count - 1]);
            }
        }
    }
}
