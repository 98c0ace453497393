// Stand-in for the TV engine (a host that can't be had here): its platform API.
namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// The TV engine's own calls: its volume and its audio processor (equalizer, spectrum).
    /// </summary>
    public abstract class IEnginePlatformApi
    {
        public enum EAPState { NotAvailable, Available }

        /// <summary>
        /// The API in use: the engine's default one.
        /// </summary>
        public static IEnginePlatformApi g_EnginePlatformApi { get { return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi; } }

        /// <summary>
        /// 0-100.
        /// </summary>
        public abstract void EnAPI_SetVolume_loc(int volume100);

        public abstract EAPState EnAPI_AP_IsPressent();
    }
}
