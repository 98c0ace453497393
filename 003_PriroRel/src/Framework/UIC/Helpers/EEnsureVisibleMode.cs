namespace UIC.Helpers
{
    /// <summary>
    /// How a list scrolls to show an item: as little as it can (Normal), with the item at the
    /// top (Top, also named ListTop), or at the top where the list's end allows it.
    /// </summary>
    public enum EEnsureVisibleMode
    {
        Normal,
        Top,
        ListTop = Top,
        ePreferablyTopStrategy,
    }
}
