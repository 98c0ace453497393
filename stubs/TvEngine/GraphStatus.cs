// Stand-in for the TV engine (a host that can't be had here): the state of the playback.
namespace CPC.Engines
{
    public enum ENetworkConnectionStatus { None, Preparing, OpenOK, Buffering, Started, DelayedURL, BadURL, Crash }

    /// <summary>
    /// The state of the current channel's playback: started, or an error with its text.
    /// </summary>
    public class GraphStatus
    {
        public delegate void PlaybackStatusChangedHandler(ENetworkConnectionStatus status);

        public static event PlaybackStatusChangedHandler OnPlaybackStatusChanged;

        /// <summary>
        /// The status of the channel playing; null before any channel.
        /// </summary>
        public static GraphStatus g_CurrentStatus;

        public readonly ENetworkConnectionStatus Status;
        public readonly string ErrorText;

        public GraphStatus(ENetworkConnectionStatus status, string errorText)
        {
            Status = status;
            ErrorText = errorText;
        }

        public bool IsError => !string.IsNullOrEmpty(ErrorText);

        /// <summary>
        /// The error text; "" while playing fine.
        /// </summary>
        public string GetNetworkConnectionStatusAsText(bool isFile)
        {
            return IsError ? ErrorText : "";
        }

        internal static void Set(GraphStatus status)
        {
            g_CurrentStatus = status;
            OnPlaybackStatusChanged?.Invoke(status.Status);
        }
    }
}
