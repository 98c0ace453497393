namespace ChList
{
    /// <summary>
    /// A channel of the channel list.
    /// </summary>
    public class Node
    {
        public string Name;
        public bool bRadio;
        public BaseTypes.Channel Channel;

        public enum EType { TV, Radio }
        public EType Type { get { return bRadio ? EType.Radio : EType.TV; } }
    }
}
