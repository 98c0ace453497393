namespace BaseEngine
{
    /// <summary>
    /// Whether the picture is cut to fill a panel of another ratio; Off shows it whole.
    /// </summary>
    public enum ELetterBox { Off }
}
