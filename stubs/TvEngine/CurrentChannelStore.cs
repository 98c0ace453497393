// Stand-in for the TV engine (a host that can't be had here): the channel playing.
using BaseTypes;

namespace CPC.Engines
{
    public class SetChannelParams
    {
        public Channel Channel;
    }

    public delegate void CurrentChannelChangedHandler(SetChannelParams scp);

    public static class CurrentChannelStore
    {
        private static Channel _Current;

        /// <summary>
        /// Raised by Main.PlayChannel once the channel plays (or failed to).
        /// </summary>
        public static event CurrentChannelChangedHandler CurrentChannelChanged;

        /// <summary>
        /// The stand-in plays channels only, no video on demand.
        /// </summary>
        public static bool IsVodPlaybackMode => false;

        /// <summary>
        /// The channel playing, or null.
        /// </summary>
        public static Channel UI_GetCurrent_Channel()
        {
            return _Current;
        }

        internal static void SetCurrent(Channel ch)
        {
            _Current = ch;
        }

        internal static void RaiseChanged(Channel ch)
        {
            CurrentChannelChanged?.Invoke(new SetChannelParams { Channel = ch });
        }
    }
}
