// Stand-in for the TV engine (a host that can't be had here): the teletext of the channel
// playing. The stand-in's sources carry no teletext, so its pages are empty.
using System;

namespace BaseEngine
{
    /// <summary>
    /// The teletext of a graph: the page shown, 100 to 899.
    /// </summary>
    public class TeletextApi
    {
        public const int FirstPage = 100;
        public const int LastPage = 899;

        private int _Page = FirstPage;

        public int CurrentPage { get { lock (this) return _Page; } }

        /// <summary>
        /// Raised after another page was chosen.
        /// </summary>
        public event Action<int> OnPageChanged;

        /// <summary>
        /// A number outside the pages changes nothing.
        /// </summary>
        public void SetPage(int page)
        {
            if (page < FirstPage || page > LastPage)
                return;
            lock (this)
            {
                if (page == _Page)
                    return;
                _Page = page;
            }
            OnPageChanged?.Invoke(page);
        }
    }
}
