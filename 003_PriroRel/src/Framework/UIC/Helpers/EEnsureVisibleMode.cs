namespace UIC.Helpers
{
    /// <summary>
    /// Where a list scrolls the item it brings into view: Normal scrolls as little as needed,
    /// the others put the item at the top of the list.
    /// </summary>
    public enum EEnsureVisibleMode
    {
        Normal,
        Top,
        ListTop = Top,
        ePreferablyTopStrategy = Top,
    }
}
