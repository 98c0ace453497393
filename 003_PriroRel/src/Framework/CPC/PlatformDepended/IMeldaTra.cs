using System.Collections.Generic;

namespace CPC.PlatformDepended
{
    /// <summary>
    /// The platform's ties to the full TV program: switching to it, and the native codecs of the
    /// TV engine's graph. The host sets _m at start.
    /// </summary>
    public abstract class IMeldaTra
    {
        public static IMeldaTra _m;

        public abstract bool MeldaTra_IsPossibleSwitch();

        /// <summary>
        /// Starts the full program and ends this one.
        /// </summary>
        public abstract void MeldaTra_Switch();

        public abstract void MeldaTra_UpdateControlsState();

        /// <summary>
        /// Shows the codec's own settings dialog; false when it has none.
        /// </summary>
        public abstract bool WinCodecs_ShowNativeCondecDialog(string caption, string id);

        /// <summary>
        /// The codecs in the graph: id to name.
        /// </summary>
        public abstract Dictionary<string, string> WinCodecs_GetGraphCodecs();
    }
}
