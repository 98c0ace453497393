namespace UIC.PlatformDepended.API
{
    /// <summary>
    /// Sounds of the user interface; the host sets _m at start.
    /// </summary>
    public static class UiSounds
    {
        public static IUiSounds _m;

        public static void PlayClick() { _m.PlayClick(); }
        public static void PlayError() { _m.PlayError(); }
        public static void PlayLeft() { _m.PlayLeft(); }
        public static void PlayRight() { _m.PlayRight(); }
        public static void PlayUp() { _m.PlayUp(); }
        public static void PlayDown() { _m.PlayDown(); }
    }
}
