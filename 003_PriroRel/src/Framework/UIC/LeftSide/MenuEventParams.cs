namespace UIC.LeftSide
{
    /// <summary>
    /// What the menu key was pressed on.
    /// </summary>
    public class MenuEventParams
    {
    }
}
