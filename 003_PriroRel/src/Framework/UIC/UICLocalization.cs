namespace UIC
{
    /// <summary>
    /// Localization of the user interface; the platform tells the user's region.
    /// </summary>
    public abstract class UICLocalization
    {
        /// <summary>
        /// The platform's localization; the host sets it at start.
        /// </summary>
        public static UICLocalization _m;

        public abstract string GetLocalRegion();
    }
}
