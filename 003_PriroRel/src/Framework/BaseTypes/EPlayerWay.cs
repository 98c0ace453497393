namespace BaseTypes
{
    /// <summary>
    /// How the TV engine plays a channel (in its own graph, through a system player, ...); the
    /// stand-in engine has no ways to choose among.
    /// </summary>
    public enum EPlayerWay { }
}
