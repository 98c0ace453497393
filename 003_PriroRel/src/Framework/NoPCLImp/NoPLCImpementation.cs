namespace NoPCLImp
{
    /// <summary>
    /// The local file system as the implementation of the portable file layer.
    /// </summary>
    public class NoPLCImpementation
    {
        /// <summary>
        /// Installs the given owner, or this implementation when null is passed.
        /// </summary>
        public static void Init(object owner)
        {
            NoPCL.API.Owner = owner ?? new NoPLCImpementation();
        }
    }
}
