namespace UIC
{
    /// <summary>
    /// Localization of the user interface; the platform tells the user's region.
    /// </summary>
    public abstract class UICLocalization
    {
        public abstract string GetLocalRegion();
    }
}
