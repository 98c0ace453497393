// Stand-in for the TV engine (a host that can't be had here): the providers of its tuner
// devices. The stand-in plays from sources, not tuners, so it has none.
using System.Collections.Generic;

namespace Providers
{
    /// <summary>
    /// The provider (satellite, cable network) whose signal a tuner device receives.
    /// </summary>
    public class Provider
    {
        public int DevID;
        public string Caption;

        public string GetCaption()
        {
            return Caption;
        }
    }

    public class ProvidersManager
    {
        public static ProvidersManager _m = new ProvidersManager();

        public readonly List<Provider> Providers = new List<Provider>();

        /// <summary>
        /// Null for a device with no provider.
        /// </summary>
        public Provider FindProviderForDeviceID(int devID)
        {
            lock (Providers)
                return Providers.Find(p => p.DevID == devID);
        }
    }
}
