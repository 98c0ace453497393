namespace CPC.PlatformDepended
{
    /// <summary>
    /// The store's billing of the application; AppBilling answers for it.
    /// </summary>
    public abstract class IAppBilling
    {
        /// <summary>
        /// What the user has: a licence (Registered, Pro, bought in the app, or an update licence),
        /// a trial that runs or has expired, or a licence the store has forgotten.
        /// </summary>
        public enum ERegState
        {
            TrialLicense,
            ExpiredTrial,
            Registered,
            Pro,
            InApp,
            Forgotten,
            Forgotten_Sub,
            Activated_LicenseUpdate,
        }
    }
}
