namespace PriroRel.Code
{
    /// <summary>
    /// The platform's on-screen keyboard: a desktop has none, its keys come from its keyboard.
    /// </summary>
    static class DFOS_VirtKeyboard
    {
        public static bool bIsPressent = false;

        public static bool IsEventFromHardwareKeyboard(object nativeArgs)
        {
            return true;
        }
    }
}
