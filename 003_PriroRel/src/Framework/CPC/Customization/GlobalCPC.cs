namespace CPC.Customization
{
    /// <summary>
    /// Values that customize the application.
    /// </summary>
    public static class GlobalCPC
    {
        /// <summary>
        /// Name of the application's folders under the user and machine data folders.
        /// </summary>
        public static string AppFolderName = "PriroRel";
    }
}
