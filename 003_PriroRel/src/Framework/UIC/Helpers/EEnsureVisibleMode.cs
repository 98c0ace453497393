namespace UIC.Helpers
{
    /// <summary>
    /// Where a list scrolls an item it selects: just into view, to the top, to the top of the
    /// whole list, or to the top where the list can.
    /// </summary>
    public enum EEnsureVisibleMode { Normal, Top, ListTop, ePreferablyTopStrategy }
}
