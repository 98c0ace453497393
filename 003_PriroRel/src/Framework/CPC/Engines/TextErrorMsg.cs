namespace CPC.Engines
{
    /// <summary>
    /// An error to show the user, as text.
    /// </summary>
    public class TextErrorMsg
    {
        public readonly string Text;

        public TextErrorMsg(string text)
        {
            Text = text;
        }
    }
}
