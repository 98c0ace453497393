namespace UIC
{
    /// <summary>
    /// Kind of screen the program shows on, from the smallest to the largest.
    /// </summary>
    public enum EDisplayFormat
    {
        Handphone,
        Tablet,
        Computer,
        TV,
    }
}
