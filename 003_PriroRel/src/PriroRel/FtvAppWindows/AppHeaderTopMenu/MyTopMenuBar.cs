/*
 * Shows a window's top-level menu as a row of clickable labels in a grid and opens each label's
 * submenu as a context menu. RefreshMainMenu rebuilds the row from the list that
 * RootTopMainMenu.Create fills. When that list has a single entry, that label carries the caption
 * passed to SetAppCaptionIsSingle, even if the caption arrived before the rebuild. Left and right
 * navigation from a label goes back to the bar. The bar finds the neighbour by its index among the
 * grid children and, on key-down, moves focus there and opens its menu.
 */
namespace PriroRel.FtvAppWindows.AppHeaderTopMenu
{
  using Code;
  using PopupDialogs;
  using PriroRel.MyViews;
  using PriroRel.Renderers;
  using UIC;
  using UIC.AppWindows;
  using UIC.MenuModels;
  using UIC.MenuModels.TopMenus;
  using UIC.PlatformDepended.API;
  using Xamarin.Forms;

  /// <summary>
  /// MyTopMenuBar
  /// </summary>
  public class MyTopMenuBar : Grid
  {
    private Grid _MainLayout { get => this; }
    MyTopMenuBarItem _SingleMenu = null;
    string _SingleCaption = null;

    internal AppWindow OwnerAppWindow;

    public MyTopMenuBar(AppWindow owner)
    {
      this.OwnerAppWindow = owner;

      _MainLayout.ColumnSpacing = Dimentions.ButtonsDiv;
      _MainLayout.VerticalOptions = LayoutOptions.Center;
    }

    /// <summary>
    /// Обновляет главное меню, т.е. полностью пересоздает элементы в UIElementModelsCreator
    /// </summary>
    /// <param name="c">Контекст где вызывается</param>
    /// <param name="IsChannelListPresent">true если ПТВ - видно, т.е. или fullscreen или подключен</param>
    public void RefreshMainMenu(RootTopMainMenu.ECase c, bool IsChannelListPresent)
    {
      _MainLayout.Children.Clear();
      _MainLayout.ColumnDefinitions.Clear();

      UicMenuItemList mainMenu = new UicMenuItemList(OwnerAppWindow);
      // RootTopMainMenu.Create builds the menu as secondary for any window other than the main
      // one.
      bool isSecondaryWindow = OwnerAppWindow != AppWindowsManager.MainWindow;
      UIC.MenuModels.TopMenus.RootTopMainMenu.Create(mainMenu, c, isSecondaryWindow, IsChannelListPresent);
      for (int i = 0; i < mainMenu.Count; i++)
      {
        _MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        MyTopMenuBarItem mTopMenuBarItem = new MyTopMenuBarItem(mainMenu[i], this);
        // The column is the current child count, so each label's child index equals its column,
        // which DoLeft and DoRight rely on.
        _MainLayout.GridAdd(mTopMenuBarItem, _MainLayout.Children.Count, 0);

        if (mainMenu.Count == 1)
        {
          _SingleMenu = mTopMenuBarItem;
          if (!string.IsNullOrEmpty(_SingleCaption))
          {
            _SingleMenu.Text = _SingleCaption;
          }
        }
      }
    }

    public void SetAppCaptionIsSingle(string caption)
    {
      if (_SingleMenu != null)
      {
        _SingleMenu.Text = caption;
      }
      // Stored so that the next RefreshMainMenu can apply it to a newly built single label.
      _SingleCaption = caption;
    }

    internal bool DoLeft(MyTopMenuBarItem sender, bool isDown)
    {
      int index = _MainLayout.Children.IndexOf(sender);
      // Index 0 is the first label, and -1 means the sender is not in the bar; neither has a left
      // neighbour.
      if (index < 1)
      {
        return false;
      }

      return OpenMenuItemByIndex(index - 1, isDown);
    }

    internal bool DoRight(MyTopMenuBarItem sender, bool isDown)
    {
      int index = _MainLayout.Children.IndexOf(sender);
      if (index < 0)
      {
        return false;
      }
      // The last label has no right neighbour.
      if (index + 1 >= _MainLayout.Children.Count)
      {
        return false;
      }

      return OpenMenuItemByIndex(index + 1, isDown);
    }

    private bool OpenMenuItemByIndex(int index, bool isDown)
    {
      // A child that is not a menu label cannot be opened and counts as no neighbour.
      if (!(_MainLayout.Children[index] is MyTopMenuBarItem mTopMenuBarItem))
      {
        return false;
      }
      // Without isDown the method only reports that a neighbour exists; focus and menus are
      // untouched.
      if (isDown)
      {
        PopupDialogsManager.CloseAll();
        FocusManagerForms.DoRequestFocus(OwnerAppWindow, mTopMenuBarItem);
        mTopMenuBarItem.OpenMenu();
      }

      return true;
    }
  }

  /// <summary>
  /// MyTopMenuBarItem
  /// </summary>
  public class MyTopMenuBarItem : FocusableCaptionLabel
  {
    UicMenuItem _UicMenuItem;
    MyTopMenuBar Owner;

    public MyTopMenuBarItem(UicMenuItem sr, MyTopMenuBar owner)
    {
      _UicMenuItem = sr;
      this.Text = sr.Text;

      this.FontSize = Dimentions.Font_Medium;
      // Focus and the focus effect are enabled only when the window's top menu API is a
      // TopMenuAppHeader. That class sets itself as the API before it builds this bar.
      if (owner.OwnerAppWindow.TopMainMenuApi is TopMenuAppHeader tmh)
      {
        _FormsMyControlHelper.IsFocusable = true;
        _FormsMyControlHelper.IsFocusEffect = true;
      }
      _FormsMyControlHelper.IsPressEffect = true;

      _FormsMyControlHelper.Click += this.OpenMenu;

      new MouseOverHandler(this, _FormsMyControlHelper);

      this.Padding = new Thickness(Dimentions.ButtonLRPadding, 1, Dimentions.ButtonLRPadding, 1);

      this.Owner = owner;
    }

    public void OpenMenu()
    {
      // The submenu list is fetched from the menu item on every opening. It is shown for this
      // label, with the label's height passed as the last argument.
      UIC.MenuModels.UicMenuItemList mainMenu = _UicMenuItem.DoOpeningEvent();
      Menus.ShowContextMenu(mainMenu, Owner.OwnerAppWindow, BaseEngine.GraphID.Current(), this, null, 0, this.Height);
    }

    internal bool DoLeft(bool isDown)
    {
      return Owner.DoLeft(this, isDown);
    }

    internal bool DoRight(bool isDown)
    {
      return Owner.DoRight(this, isDown);
    }
  }
}
