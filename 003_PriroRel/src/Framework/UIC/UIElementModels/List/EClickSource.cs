namespace UIC.UIElementModels.List
{
    /// <summary>
    /// How a list item was clicked: the long and right-button kinds ask for the item's menu.
    /// </summary>
    public enum EClickSource
    {
        TouchScreen,
        eTouch = TouchScreen,
        LongTouch,
        RightMouseButton,
        KeyPress,
        LongKeyPress,
    }
}
