namespace UIC
{
    /// <summary>
    /// A rectangle in whole pixels; the default value is the empty rectangle.
    /// </summary>
    public struct UICRectInt
    {
        public int Left, Top, Width, Height;
    }
}
