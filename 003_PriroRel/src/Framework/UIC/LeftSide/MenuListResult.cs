using BaseTypes;
using CPC.Engines;
using UIC.AppWindows;
using UIC.MenuModels;

namespace UIC.LeftSide
{
    /// <summary>
    /// The menu a panel wants opened for the menu key, and the channel it is about.
    /// </summary>
    public class MenuListResult
    {
        public readonly EMenuMode MenuMode;
        public bool IsBindKey;

        /// <summary>
        /// Null when the menu is about no channel.
        /// </summary>
        public Channel Channel;

        public MenuListResult(EMenuMode mode)
        {
            MenuMode = mode;
        }

        /// <summary>
        /// The menu is about the channel playing, when one plays.
        /// </summary>
        public void TrySetCurrentChannelParams(AppWindow w)
        {
            Channel = CurrentChannelStore.UI_GetCurrent_Channel();
        }
    }
}
