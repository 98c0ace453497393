using PriroRel.MyViews.Skia;
using UIC.Managers;

namespace PriroRel.MyViews
{
    /// <summary>
    /// The slider of one colour parameter, drawn as the volume slider; it shows the parameter's
    /// value and reports the user's touches as a fraction 0..1.
    /// </summary>
    class ColorParameterCustomView : VolumeView
    {
        readonly VideoColorsController.ColorParameter _Parameter;

        public delegate void TouchChangingHandler(float value, bool up);
        public event TouchChangingHandler TouchChanging;

        public ColorParameterCustomView(VideoColorsController.ColorParameter p)
        {
            _Parameter = p;
            VolumeManualChanging += (v, up) => TouchChanging?.Invoke((float)v, up);
            MyInvalidate();
        }

        /// <summary>
        /// Redraws at the parameter's current value.
        /// </summary>
        public new void MyInvalidate()
        {
            SetValume((double)_Parameter.GetValue() / VideoColorsController.Max);
        }

        public override bool IsDisabledColor()
        {
            return false;
        }
    }
}
