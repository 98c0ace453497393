namespace BaseTypes
{
    /// <summary>
    /// Where a channel's stream comes from: TimeShift is a channel that plays from the time-shift
    /// buffer.
    /// </summary>
    public enum ETunerType { None, TimeShift }
}
