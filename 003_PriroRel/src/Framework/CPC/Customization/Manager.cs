namespace CPC.Customization
{
    /// <summary>
    /// What a customized build of the program hides or changes; the plain build hides nothing.
    /// </summary>
    public class BaseCustom
    {
        public enum EHideFlags
        {
            TrafficChart,
            RightArrowOsdChannelButtons,
            eTV_MiddleContextMenu,
            TVGuide,
            Registrations,
            Splash_Delay,
            IsFreemium,
            FreemiumAds,
            Space,
        }

        public enum EBool { Volume100In25MaximumMode }

        public virtual bool IsHide(EHideFlags flag)
        {
            return false;
        }

        public virtual bool GetDefault_BoolValue(EBool value)
        {
            return false;
        }
    }

    public static class Manager
    {
        public static BaseCustom Current = new BaseCustom();
    }

    /// <summary>
    /// How the program's own user interface is laid out.
    /// </summary>
    public static class GlobalUI
    {
        /// <summary>
        /// The OSD buttons stand in a bottom row instead of beside the channel info.
        /// </summary>
        public static bool bOsdButtonsInBottom;

        /// <summary>
        /// The program shows without its own toolbars (a customized build hosts its pages).
        /// </summary>
        public static bool bNoProgTVUI;
    }
}
