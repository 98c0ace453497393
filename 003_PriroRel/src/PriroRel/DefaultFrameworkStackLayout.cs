using Xamarin.Forms;

namespace PriroRel
{
  //создание и удаление одного класса = для быстрого поиска в стеке
  internal class DefaultFrameworkStackLayout : StackLayout
  { //для поиска в дереве
    /// <summary>
    /// Stored only to tell instances apart when searching the visual tree.
    /// </summary>
    public string Debug;
    public DefaultFrameworkStackLayout(string debug)
    {
      Debug = debug;
    }
  }
}
