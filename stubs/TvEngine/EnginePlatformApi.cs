// Stand-in for the TV engine (a host that can't be had here): the engine's calls into the
// platform it runs on.
namespace CPC.Engines.ProgEngine
{
    /// <summary>
    /// The engine's view of the platform: the size of the display it plays the picture on.
    /// </summary>
    public class EnginePlatformApiCPCImp
    {
        public static EnginePlatformApiCPCImp g_DefaultEnginePlatformApi = new EnginePlatformApiCPCImp();

        public readonly OsWrapperImp OsWrapper = new OsWrapperImp();

        public class OsWrapperImp
        {
            /// <summary>
            /// The display's size in pixels, as the window last reported it; 0 before.
            /// </summary>
            public int DisplayWidth { get; private set; }
            public int DisplayHeight { get; private set; }

            public void EnAPI_SetDisplaySize(int width, int height)
            {
                DisplayWidth = width;
                DisplayHeight = height;
            }
        }
    }
}
