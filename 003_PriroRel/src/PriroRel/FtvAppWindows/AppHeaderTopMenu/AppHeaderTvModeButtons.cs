/*
 * Builds the right-hand part of a window header: a grid whose first star column is a touch area
 * for moving the window, followed by a volume view, an inner button grid and, depending on the
 * window class, lock, update and record indicator buttons, all added through a horizontal group.
 * Create must run first. AfterCreate, OnUpdateFontSize and OnDestroy only forward to the parts
 * Create made. Every size change of the outer grid shares its width out: the items from
 * GetAllItems take their share in turn, and the volume view gets what is left.
 */
namespace PriroRel.FtvAppWindows.AppHeaderTopMenu
{
  using PriroRel.UIElements;
  using PriroRel.UIElements.TopPanel;
  using System;
  using System.Collections.Generic;
  using UIC;
  using UIC.AppWindows;
  using UIC.UIElementModels;
  using UIC.UIElementModels.TopButtons;
  using Xamarin.Forms;

  /// <summary>
  /// Кнопки в шапке окон разных режимов работы приложения
  /// </summary>
  internal class AppHeaderTvModeButtons
  {
    /// <summary>
    /// Null until Create runs; the caller places it into its own layout.
    /// </summary>
    public Xamarin.Forms.View RootView => _MainLayout;

    private AppWindow OwnerAppWindow;
    private Grid _MainLayout;

    private Grid _PanelButtonsLayout;
    private TopPanelVolumeView _TopPanelVolumeView;
    private TopButtonLock _TopButtonLock;
    private TopButtonUpdateInd _TopButtonUpdateInd;
    private TopButtonRecordInd _TopButtonRecordInd;
    private MyGridGroupHor _PanelButtonsGroup;
    private MyGridGroupHor _MainLayoutGroup;

    public bool IsVisible => _MainLayout != null && _MainLayout.IsVisible;

    public bool IsVolumeVisible => _IsVolumeVisible;
    /// <summary>
    /// Starts true, but Create sets it to false, so the volume view stays hidden until
    /// SetVolumeVisible(true) is called.
    /// </summary>
    bool _IsVolumeVisible = true;

    /// <summary>
    /// Group over the inner button grid, handed out so other code can place buttons there; null
    /// before Create.
    /// </summary>
    public MyGridGroupHor PanelButtonsGroup => _PanelButtonsGroup;

    public void Create(AppWindow wnd)
    {
      OwnerAppWindow = wnd;

      _MainLayout = new Grid();
      _MainLayout.ColumnSpacing = Dimentions.ToolBarButtonDiv;
      _MainLayout.ColumnDefinitions.Clear();

      _PanelButtonsLayout = new Grid();
      _PanelButtonsLayout.ColumnSpacing = Dimentions.ToolBarButtonDiv;
      _PanelButtonsLayout.ColumnDefinitions.Clear();

      _MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star }); // прозрачная панель, для перемещения на ней окна

      _MainLayout.GridAdd(new PriroRel.MyViews.NativeTouchReceiverAppHeaderMoveWnd(OwnerAppWindow), 0, 0);

      _MainLayoutGroup = new MyGridGroupHor(_MainLayout);

      TopButtonsParams PopupPanelParams = new TopButtonsParams(OwnerAppWindow);

      _PanelButtonsGroup = new MyGridGroupHor(_PanelButtonsLayout);


      _TopPanelVolumeView = new TopPanelVolumeView(OwnerAppWindow);

      _MainLayoutGroup.AddChild(_TopPanelVolumeView.Root);
      _MainLayoutGroup.AddChild(_PanelButtonsLayout);

      // Lock, update and record buttons exist only for window classes that ask for them. Otherwise
      // the fields stay null, which GetAllItems, UpdateVisibleOfButtons and OnUpdateFontSize allow
      // for.
      if (MultiAppWindow.IsLockButton(wnd.WindowClassID))
      {
        _TopButtonLock = new TopButtonLock(_MainLayoutGroup, PopupPanelParams);
      }

      if (MultiAppWindow.IsRecordAndUpdateButtons(wnd.WindowClassID))
      {
        _TopButtonUpdateInd = new TopButtonUpdateInd(_MainLayoutGroup, PopupPanelParams, 100);
        _TopButtonRecordInd = new TopButtonRecordInd(_MainLayoutGroup, PopupPanelParams, 100);
      }

      SetVolumeVisible(false);

      // From here on, every size change redistributes width through UpdateVisibleOfButtons.
      _MainLayout.SizeChanged += _MainLayout_SizeChanged;
    }

    private void _MainLayout_SizeChanged(object sender, EventArgs e)
    {
      this.UpdateVisibleOfButtons();
    }

    public void AfterCreate()
    {
      if (_TopPanelVolumeView != null)
      {
        _TopPanelVolumeView.AfterCreate();
      }
    }

    public void OnUpdateFontSize()
    {
      if (_TopButtonLock != null)
      {
        // The lock button re-reads its sizing parameters before rescaling; the indicators only
        // rescale.
        _TopButtonLock._ButtonBaseParams.Set();
        _TopButtonLock.ITopPanelItem_UpdateAfterScale();
      }
      _TopButtonUpdateInd?.ITopPanelItem_UpdateAfterScale();
      _TopButtonRecordInd?.ITopPanelItem_UpdateAfterScale();
    }

    public void OnDestroy()
    {
      if (_TopPanelVolumeView != null)
      {
        _TopPanelVolumeView.OnDestroy();
      }
    }

    private List<ITopPanelItem> GetAllItems()
    {
      // The order decides which item takes width first. Entries are null when the window class has
      // no such button.
      return new List<ITopPanelItem>() {
          _TopPanelVolumeView,
          _TopButtonRecordInd, _TopButtonLock, _TopButtonUpdateInd,
          };
    }
 
    public void SetVolumeVisible(bool visible)
    {
      _IsVolumeVisible = visible;
      if (_TopPanelVolumeView != null)
      {
        _TopPanelVolumeView.bEnabledVisible = visible;
        _TopPanelVolumeView.Root.IsVisible = visible;
      }
    }

    private void UpdateVisibleOfButtons()
    {
      lock (this)
      {
        // запрос на обновление раскладки недвижимости в кнопках почему-то происходит, когда еще нет высоты панели
        if (_MainLayout.Width <= 0)
        {
          return;
        }

        double spacing = _MainLayout.ColumnSpacing;

        // Example: a width of 400 with padding of 8 on the left and 8 on the right gives 384 to
        // share out.
        double width = _MainLayout.Width - _MainLayout.Padding.HorizontalThickness;

        List<ITopPanelItem> all = this.GetAllItems();

        // BatchBegin and BatchCommit group the size and visibility changes of the pass into one
        // layout update.
        _MainLayout.BatchBegin();
        foreach (var item in all)
        {
          if (item == null)
          {
            continue;
          }

          // Each item may lower width through the ref. When it reports true, one column spacing is
          // also taken off for the gap next to it.
          bool update = item.ITopPanelItem_UpdateWidthPull(ref width);
          if (update)
          {
            width -= spacing;
          }
        }

        // The volume view is sized to whatever remains after every non-null item has taken its
        // part.
        if (_TopPanelVolumeView != null)
        {
          _TopPanelVolumeView.ApplyWidth(width);
        }
        _MainLayout.BatchCommit();
      }
    }
  }
}
