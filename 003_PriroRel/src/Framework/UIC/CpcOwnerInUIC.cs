namespace UIC
{
    /// <summary>
    /// The user interface as the owner of the core (CPC): made once at start, when the platform
    /// is first set up.
    /// </summary>
    public class CpcOwnerInUIC
    {
        public static CpcOwnerInUIC _m;

        /// <summary>
        /// Set when the user interface is built with Xamarin.Forms.
        /// </summary>
        public readonly bool bForms;

        public CpcOwnerInUIC(bool forms)
        {
            bForms = forms;
            _m = this;
        }
    }
}
