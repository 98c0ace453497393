namespace UIC.Actions
{
    /// <summary>
    /// Keys of the remote control and the keyboard, with Android's key codes. The callers name
    /// the same key in several ways; those names share one value.
    /// </summary>
    public enum MyKeycode
    {
        None = 0,
        BACK = 4,
        KEYCODE_BACK = BACK,
        DPAD_UP = 19,
        eNavUp = DPAD_UP,
        DPAD_DOWN = 20,
        eNavDown = DPAD_DOWN,
        ARROW_DOWN = DPAD_DOWN,
        DPAD_LEFT = 21,
        KEYCODE_DPAD_LEFT = DPAD_LEFT,
        VK_LEFT = DPAD_LEFT,
        LEFT = DPAD_LEFT,
        DPAD_RIGHT = 22,
        KEYCODE_DPAD_RIGHT = DPAD_RIGHT,
        VK_RIGHT = DPAD_RIGHT,
        RIGHT = DPAD_RIGHT,
        ENTER = 66,
        KEYCODE_ENTER = ENTER,
        OK = ENTER,
        eNavCenter = ENTER,
        DIGIT_0 = 7,
        DIGIT_1 = 8,
        DIGIT_2 = 9,
        DIGIT_3 = 10,
        DIGIT_4 = 11,
        DIGIT_5 = 12,
        DIGIT_6 = 13,
        DIGIT_7 = 14,
        DIGIT_8 = 15,
        DIGIT_9 = 16,
        PAGE_UP = 92,
        PAGE_DOWN = 93,
    }
}
