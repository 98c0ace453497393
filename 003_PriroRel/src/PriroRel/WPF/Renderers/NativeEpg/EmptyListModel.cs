/*
 * Supplies the binding values for the single row shown when a channel or EPG list has no items: a
 * localized "No channels" caption, the large font size and a secondary-color brush shared by every
 * instance.
 */
using System.Windows;
using System.Windows.Media;
using ProgSharedRes;
using CPC.Loc;
using static UIC.Dimentions;

namespace PriroRel.WPF.Renderers.NativeChannelList
{
  public class EmptyListModel
  {
    private static System.Windows.Media.Brush _MainColor = new SolidColorBrush(PriroRel.WPF.Code.WpfFunctions.FormsColor2WPF(MyColors.SecondColor));
    public string Caption
    {
      get
      {
        return g.GetString("No channels");
      }
    }

    public double FontSize
    {
      get
      {
        return Font_Large;
      }
    }
    public Brush MainColor
    {
      get
      {
        return _MainColor;
      }
    }

  }
}
