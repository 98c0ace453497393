using PriroRel.RightSideForms.Equalizer;
using UIC.AppWindows;
using UIC.Helpers;
using Xamarin.Forms;

namespace PriroRel.OSD
{
    /// <summary>
    /// The equalizer over the bottom of the TV picture: the equalizer panel in its TV layout.
    /// It stays until closed (OK in the bands closes it).
    /// </summary>
    class OSDEqualizer : BaseUIBottomPanel
    {
        EqualizerPanel _EqualizerPanel;

        public OSDEqualizer(AppWindow o) : base(o)
        {
        }

        public override View CreateView()
        {
            _EqualizerPanel = new EqualizerPanel(OwnerAppWindow);
            return _EqualizerPanel.CreateView4(null);
        }

        public override void AfterCreate()
        {
            _EqualizerPanel.AfterCreate();
        }

        public override void OnDestroy()
        {
            if (_EqualizerPanel != null)
                _EqualizerPanel.OnDestroy();
            _EqualizerPanel = null;
        }

        public override void UpdateInformation(object param)
        {
        }

        public override bool OsdOnKeypress(UICKeyEventArgs args, ref bool ProcessByGui)
        {
            return false;
        }

        public override bool IsPossibleForAutoHide()
        {
            return false;
        }
    }
}
