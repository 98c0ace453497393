namespace UIC.Actions
{
    public static class MyKeycodes
    {
        /// <summary>
        /// The key that confirms: OK on the remote control, Enter on the keyboard.
        /// </summary>
        public static bool IsOKKey(MyKeycode key)
        {
            return key == MyKeycode.ENTER;
        }
    }
}
