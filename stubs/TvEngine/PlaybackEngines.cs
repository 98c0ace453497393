// Stand-in for the TV engine (a host that can't be had here): the playback engines.
namespace CPC.Engines
{
    /// <summary>
    /// How a channel is played: the TV engine's own graph (TaskWindows), a media player of the
    /// platform, or a stream sent on to another device.
    /// </summary>
    public enum EPlaybackEngineType { TaskWindows, WpfMediaPlayer, LibVlcPlayer, PureStreaming, TranscodingStreaming }
}
