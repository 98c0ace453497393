namespace CPC.PlatformDepended
{
    /// <summary>
    /// Power, shortcut, autostart and URL functions of the platform; the host sets _m at start.
    /// </summary>
    public abstract class SystemFunctions
    {
        public static SystemFunctions _m;

        public static void OpenURL(string url)
        {
            _m.NativeOpenURL(url);
        }

        public static void ErrorBeep()
        {
            UIC.PlatformDepended.API.UiSounds.PlayError();
        }

        public abstract void NativeOpenURL(string uri);
        public abstract void Sleep();
        public abstract void PowerOff(bool IsNeedDialog);
        public abstract void Hibernate();
        public abstract void CreateShortcut();
        public abstract void SetStartApplicationAfterBoot(bool en);
    }
}
