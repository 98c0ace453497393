namespace NoPCL
{
    /// <summary>
    /// The installed implementation of the portable file layer; null until one is installed.
    /// </summary>
    public static class API
    {
        public static object Owner;
    }
}
