using PriroRel.MyViews;
using UIC.RightSide;

namespace PriroRel.FtvAppWindows
{
    /// <summary>
    /// The backgrounds of a window: its root shows the skin's gradient; the grid of the OSD and
    /// the menu over it is clear while the right side shows a picture, which plays under it,
    /// and shows the gradient for the other modes.
    /// </summary>
    public class FtvBackgroudManager
    {
        readonly AppWindowForms _Wnd;
        ERightSideMode _Mode = ERightSideMode.None;

        public FtvBackgroudManager(AppWindowForms wnd)
        {
            _Wnd = wnd;
        }

        public void OnChangeMode(ERightSideMode mode)
        {
            _Mode = mode;
            Apply(false);
        }

        /// <summary>
        /// The gradient's colours follow the colour scheme, light or dark: they are read again.
        /// </summary>
        public void ApplyTheme(bool isLight)
        {
            Apply(true);
            _Wnd.OsWindowApi.OnSkin();
        }

        static bool IsPictureMode(ERightSideMode mode)
        {
            return mode == ERightSideMode.TvPanel || mode == ERightSideMode.TvPanelWithEpg
                || mode == ERightSideMode.PlaybackFilm || mode == ERightSideMode.TimeShift;
        }

        void Apply(bool force)
        {
            var plm = _Wnd.FtvPanelsLayout;
            if (plm == null)
                return;
            plm.SetBackgroundType(NativeGradientBackground.EBackgroundType.Main, force);
            plm._LeftSideAndOsdLayoutManager.SetBackgroundType(IsPictureMode(_Mode)
                ? NativeGradientBackground.EBackgroundType.None : NativeGradientBackground.EBackgroundType.Main, force);
        }
    }
}
