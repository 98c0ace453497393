using BaseEngine;

namespace UIC.Teletext
{
    /// <summary>
    /// The teletext over the picture: the page of the graph's teletext, chosen by its number,
    /// also by a touch on a page number.
    /// </summary>
    public class TeletextVideoPanel
    {
        public delegate void OnTouchNumberHandler(int number);

        public readonly TeletextApi Api;

        public TeletextVideoPanel(TeletextApi api)
        {
            Api = api;
        }

        public void OnTouchNumber(int number)
        {
            Api.SetPage(number);
        }
    }
}
