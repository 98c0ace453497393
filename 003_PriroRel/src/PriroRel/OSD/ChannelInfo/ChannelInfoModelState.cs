/*
 * Holds per-window channel info display state: the last error flag, a recording flag and a layout
 * size mode derived from the window's display size and video panel mode. SizeMode changes only
 * when UpdateSizeMode runs, so it must be called again after the window's layout changes. Two
 * static helpers test window geometry: one for the phone indicator layout and one for whether a
 * next-EPG right panel fits.
 */
using UIC.AppWindows;

namespace PriroRel.OSD.ChannelInfo
{
    internal class ChannelInfoModelState
    {
        public bool _bLastErrorState;
        public bool bLastErrorState { get => _bLastErrorState; }

        public bool bRecording;

        public enum EChannelInfoSizeMode { RadioTop2, RadioRight, SmallTv, Normal };
        /// <summary>
        /// Stays Normal until UpdateSizeMode recomputes it.
        /// </summary>
        public ChannelInfoModelState.EChannelInfoSizeMode SizeMode = ChannelInfoModelState.EChannelInfoSizeMode.Normal;

        public ChannelInfoModelState()
        {
        }

        /// <summary>
        /// True only when the screen is taller than it is wide, the global DisplayFormat2 is Normal
        /// and the window's video panel mode is Bottom2RightPhoneMin.
        /// </summary>
        public static bool IsPhoneIndicatorMode(AppWindow wnd)
        {
            float w = wnd.DisplayState.ScreenWidthDip;
            return (wnd.DisplayState.ScreenHeightDip > w && UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.Normal &&
                wnd.VideoPanelManager.VideoPanelMode == UIC.AppWindows.EVideoPanelMode.Bottom2RightPhoneMin);

        }

        public void OnSetChannel()
        {
        }

        public void OnError(bool error)
        {
            _bLastErrorState = error;
        }

        public void UpdateSizeMode(AppWindow wnd)
        {
            // Resets to Normal on every call so an earlier result never carries over. Sizes at or
            // below MIDDLE give SmallTv, and the two radio panel modes then override either
            // result. The mapping crosses over: panel RadioTop2 gives RadioRight, while
            // RadioTop2_2 gives RadioTop2.
            SizeMode = EChannelInfoSizeMode.Normal;
            if (wnd.DisplayState.SizeMode <= UIC.PlatformDepended.DialogStyles.ESizeMode.MIDDLE)
                SizeMode = EChannelInfoSizeMode.SmallTv;

            switch (wnd.IUIMainApi_VideoPanel_GetMode())
            {
                case UIC.AppWindows.EVideoPanelMode.RadioTop2:
                    SizeMode = EChannelInfoSizeMode.RadioRight;
                    break;
                case UIC.AppWindows.EVideoPanelMode.RadioTop2_2:
                    SizeMode = EChannelInfoSizeMode.RadioTop2;
                    break;
            }
        }

        public static bool IsPossibleNextEpgRightPanel(AppWindow wnd)
        {
            if (wnd.DisplayState.IsPortrait) 
                return false;

            // Width thresholds are in DIP. Windows needs more than 700, the Android variants and
            // unlisted platforms need more than 1000, and iOS breaks out to the final 700 check.
            // For example, a 900-dip landscape screen passes on Windows and iOS but fails on
            // Android.
            switch (CPC.Customization.GlobalCPC.CpcPlatform)
            {
                case CPC.Customization.ECpcPlatform.Windows:
                    return wnd.DisplayState.ScreenWidthDip > 700;
                case CPC.Customization.ECpcPlatform.Android:
                case CPC.Customization.ECpcPlatform.Android_Box1:
                case CPC.Customization.ECpcPlatform.Android_Box2:
                case CPC.Customization.ECpcPlatform.Android_Box3:
                case CPC.Customization.ECpcPlatform.Android_Phone:
                    return wnd.DisplayState.ScreenWidthDip > 1000;
                case CPC.Customization.ECpcPlatform.iOs:
                    break;
                default:
                    return wnd.DisplayState.ScreenWidthDip > 1000;
            }

            return wnd.DisplayState.ScreenWidthDip > 700;
        }
    }
}
