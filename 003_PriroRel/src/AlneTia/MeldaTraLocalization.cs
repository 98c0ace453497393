/*
 * Localization that takes its region from NetServiceLocalization's static current-culture lookup.
 */
using CPC.PlatformDepended;
using Tools;

namespace AlneTia
{
    class MeldaTraLocalization : UIC.UICLocalization
    {
        public override string GetLocalRegion()
        {
            return NetServiceLocalization.Win32GetLocalRegion();
        }
    }
}
