using Xamarin.Forms;

namespace PriroRel
{
    //создание и удаление одного класса = для быстрого поиска в стеке
    internal class DefaultFrameworkGrid : Grid
    {
        /// <summary>
        /// Stored only to tell instances apart when searching the visual tree.
        /// </summary>
        public string Debug;

        public DefaultFrameworkGrid(string debug)
        {
            Debug = debug;
        }
    }
}
