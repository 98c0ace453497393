namespace UIC.UIElementModels.TopButtons
{
    /// <summary>
    /// The EPG panel whose commands a toolbar's buttons give.
    /// </summary>
    public interface IEpgPanelCommands
    {
    }
}
