using BaseTypes;

namespace CPC.Engines
{
    /// <summary>
    /// An audio or subtitle track of what plays; IndexFromPid is the player's id of the track.
    /// </summary>
    public class StreamItem
    {
        public readonly Channel Channel;
        public readonly string Name;
        public readonly int IndexFromPid;
        public readonly bool IsSubtitles;

        public StreamItem(Channel ch, string name, int indexFromPid, bool isSubtitles)
        {
            Channel = ch;
            Name = name;
            IndexFromPid = indexFromPid;
            IsSubtitles = isSubtitles;
        }
    }
}
