namespace EPG.Data
{
    /// <summary>
    /// The text of a programme in one language.
    /// </summary>
    public class EpgEventText
    {
        public string Name;
        public string Description;
    }
}
