namespace UIC.LeftSide
{
    /// <summary>
    /// The menu a panel gives for the menu key.
    /// </summary>
    public class MenuListResult
    {
    }
}
