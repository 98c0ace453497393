using BaseTypes;

namespace CPC.Customization
{
    /// <summary>
    /// What a customized build changes in the playback engines; the plain build changes nothing.
    /// </summary>
    public class CpcEnginesCustomManager
    {
        public static CpcEnginesCustomManager Current = new CpcEnginesCustomManager();

        /// <summary>
        /// The aspect ratio every picture is shown in; automatic (the picture's own) in the plain
        /// build.
        /// </summary>
        public virtual Ratio GetForceRatio()
        {
            return Ratio.Unknow();
        }
    }
}
