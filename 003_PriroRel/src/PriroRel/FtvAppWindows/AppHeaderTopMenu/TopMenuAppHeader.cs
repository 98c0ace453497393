/*
 * Builds and runs a window's header bar: a back button, either a caption label or a top menu bar,
 * a move-window touch area shared with the TV mode buttons, and the window control buttons. The
 * constructor registers the object as the window's top menu and header API, lays the parts into
 * one grid inside the panel layout, and subscribes to skin, mode and font-size events. Mode
 * switches drive the back button visibility, the background color mode and whether the volume view
 * shows; visual changes are posted to the UI thread. A destroyed flag stops those posted changes,
 * and OnDestroy or OnDisableAppHeader remove the subscriptions.
 */
namespace PriroRel.FtvAppWindows.AppHeaderTopMenu
{
  using CPC.PlatformDepended;
  using NoPCL;
  using PriroRel.FtvAppWindows.FtvTopMainMenu;
  using PriroRel.MainForm;
  using PriroRel.MyViews;
  using ProgSharedRes;
  using UIC;
  using UIC.AppWindows;
  using UIC.LeftSide;
  using UIC.MultiChannel;
  using UIC.PlatformDepended;
  using UIC.RightSide;
  using UIC.TopMenu;
  using UIC.UIElementModels;
  using UIC.UIElementModels.TopButtons;
  using Xamarin.Forms;

  /// <summary>
  /// Панель Главного Меню окна. Содержит в себе: <br/>
  /// - Элементы меню верхнего уровня (если одно и окно основное - то элемента окна), как MyTopMenuBar <br/>
  /// - Панель с кнопками <br/>
  /// - Панель с индикацией: статус запросов и запись <br/>
  /// - Системные элементы: размер, минимизация, закрытие. <br/>
  /// <br/>
  /// MyTopMenuBar - набор элементов меню верхнего уровня, для обновления содержимого - используется класс RootTopMainMenu, а именно - метод Create 
  /// </summary>
  internal class TopMenuAppHeader : UicTopMainMenu, IAppWindowHeader
  {
    /// <summary>
    /// Background modes of the header. Unknow is only the starting value, so the first mode switch
    /// always applies a color.
    /// </summary>
    enum EBackColorMode
    {
      Unknow,
      None,
      OSD,
      TV,
      Guide,
    }

    CaptionLabel _TittleLabel;
    Grid _RootLayout = new Grid();     // панель с кнопками

    TopButtonBackButton _BackButton;

    MyTopMenuBar _TopMenuBar;

    /// <summary>
    /// Created together with the object but filled only when the constructor calls its Create.
    /// </summary>
    AppHeaderTvModeButtons _AppHeadersButtons = new AppHeaderTvModeButtons();

    WindowHeaderButtons _WindowHeaderButtons;

    SimpleEventHandler VisibleChanged;

    /// <summary>
    /// Column shared by the move-window touch receiver and the TV mode buttons.
    /// </summary>
    int TouchColumnIndex;
    bool _bDestroyed;

    TopButtonsParams _TopButtonsParams;

    /// <param name="plm">SplitView</param>
    public TopMenuAppHeader(PanelsLayoutManagerForms plm)
      : base(plm.OwnerAppWindow)
    {
      plm.OwnerAppWindow.TopMainMenuApi = this;
      plm.OwnerAppWindow.AppWindowHeaderApi = this;

      // The main-menu layout applies while no main window exists yet, or when this window's class
      // is Main.
      bool isMainMenu = AppWindowsManager.MainWindow == null ||
                       (plm.OwnerAppWindow != null && plm.OwnerAppWindow.WindowClassID == MultiAppWindow.EWCID.Main);

      _RootLayout.Padding = new Thickness(Dimentions.LeftRightBorder, 1, Dimentions.LeftRightBorder, 1);

      (plm.OwnerAppWindow as AppWindowForms).OnSkinChange += OnSkinChange;


      plm.RootLayout.GridAdd(_RootLayout, 0, 0);

      _TopButtonsParams = new TopButtonsParams(OwnerAppWindow);

      // The back button goes in through a horizontal group over the root grid, before the other
      // columns are filled.
      _BackButton = new TopButtonBackButton(new MyGridGroupHor(_RootLayout), _TopButtonsParams, useButtonRightShift: true);
      // перехыат ссылки. Необходимо на случай, когда окно закрыть не совсем, после чего открыть снова
      plm.OwnerAppWindow.BackButton = _BackButton;

      // Column 1 onward holds the caption or menu, then the shared touch column, then the window
      // buttons.
      int column_index = 1;

      bool isUiLabel = false;
      // A secondary window whose class needs no menu shows a plain caption label instead of a menu
      // bar.
      if (!isMainMenu && !MultiAppWindow.IsNeedMenu(plm.OwnerAppWindow.WindowClassID))
      {
        this._TittleLabel = new CaptionLabel
        {
          FontSize = Dimentions.Font_Medium,
          Text = "Test"
        };

        isUiLabel = true;
      }

      if (!isUiLabel)
      {
        _RootLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto }); // Главное меню
      }

      _RootLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star }); // прозрачная зона для перемещения окна с помощью кнопки, только для тач-устройств
      _RootLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto }); // кнопки управления окном

      if (isUiLabel)
      {
        _RootLayout.GridAdd(this._TittleLabel, column_index, 0);
      }
      else
      {
        {

          // ------------------------заголовок окна--------------------
          this._TopMenuBar = new AppHeaderTopMenu.MyTopMenuBar(plm.OwnerAppWindow);

          _RootLayout.GridAdd(_TopMenuBar, column_index++, 0);
        }
      }

      // In the menu case the menu bar is at column 1, this receiver and the TV buttons at 2, and
      // the window buttons at 3. In the caption case the label does not advance the index, so the
      // label, receiver and TV buttons share column 1 and the window buttons take column 2.
      _RootLayout.GridAdd(new NativeTouchReceiverAppHeaderMoveWnd(OwnerAppWindow), this.TouchColumnIndex = column_index++, 0);

      _AppHeadersButtons.Create(OwnerAppWindow);

      _RootLayout.GridAdd(_AppHeadersButtons.RootView, TouchColumnIndex, 0);

      _AppHeadersButtons.AfterCreate();
      // Panel buttons

      // Panel Resize
      {
        _WindowHeaderButtons = new WindowHeaderButtons(false, false, plm.OwnerAppWindow, isAppHeader: true);
        // Window buttons are added only when WindowHeaderButtons built a view.
        if (_WindowHeaderButtons._WindowHeaderButtons != null)
        {
          _RootLayout.GridAdd(_WindowHeaderButtons._WindowHeaderButtons, column_index++, 0);
        }
      }
      // The visibility controller is initialised only after the grid is complete.
      _MainMenuVisibleController.AfterInit();
      plm.OwnerAppWindow.ModeSwitched += OnSwitchedMode;

      Dimentions.OnUpdateFontSize += OnUpdateFontSize;
    }

    private void OnUpdateFontSize()
    {
      // Shared button parameters are recomputed first, so the back button and the TV mode buttons
      // rescale with the new font size.
      _TopButtonsParams.Set();
      _BackButton.ITopPanelItem_UpdateAfterScale();

      _AppHeadersButtons.OnUpdateFontSize();
    }

    private void OnSkinChange()
    {
      // Reapplies the last mode on the UI thread so the new skin's colors are picked up. This is
      // skipped once the header is destroyed.
      Sync.UIRunAsync(() =>
      {
        try
        {
          if (!_bDestroyed)
          {
            SetBackColorMode(_LastBackColorMode, force: true);
          }

        }
        catch
        { }
      });
    }

    public void OnDisableAppHeader(PanelsLayoutManagerForms plm)
    {
      // Puts placeholder APIs in place of this header and notifies with a null menu. It then stops
      // the visibility controller and the mode events, and takes the grid out of the panel layout.
      AppWindowForms appWindow = plm.OwnerAppWindow as AppWindowForms;
      appWindow.OnSkinChange -= OnSkinChange;
      appWindow.TopMainMenuApi = new NoTopMainMenu();
      appWindow.AppWindowHeaderApi = new NoAppWindowHeader();

      AppWindowsManager.RaiseInitWindowTopMenu(OwnerAppWindow, null);

      this._MainMenuVisibleController.OnDestroy();
      appWindow.ModeSwitched -= OnSwitchedMode;
      plm.RootLayout.Children.Remove(this._RootLayout);
    }

    private void IsTvPlaybackChanged()
    {
      // Re-runs the mode logic with the current side modes, so the volume view follows playback
      // starting or stopping.
      this.OnSwitchedMode(this.OwnerAppWindow.LeftSideManager.LeftSideMode, this.OwnerAppWindow.RightSideManager.RightSideMode);
    }

    private void OnSwitchedMode(ELeftSideMode leftMode, ERightSideMode rightMode)
    {
      // The playback subscription is made on the first mode switch. The flag records it, so
      // OnDestroy removes it only if it was added.
      if (!_PlaybackEventInited)
      {
        ProgTVMultiChannelManager._m.IsTvPlaybackChanged += IsTvPlaybackChanged;
        _PlaybackEventInited = true;
      }


      _BackButton.OnUpdateVisible(leftMode, rightMode);

      // set background 
      {
        // Example: psFullScreen gives TV; Timer, Viewer or Player give Guide; any other right mode
        // gives OSD.
        EBackColorMode mode = rightMode == ERightSideMode.psFullScreen ? EBackColorMode.TV : EBackColorMode.OSD;
        if (rightMode == ERightSideMode.Timer || rightMode == ERightSideMode.Viewer ||
            rightMode == ERightSideMode.Player)
        {
          mode = EBackColorMode.Guide;
        }

        // Кнопки - почему-то не надо меня убирать по mode, я их убираю, если есть канал.
        // И еще - если MainWindow - тоже не нало
        bool needButtons = (rightMode == ERightSideMode.psFullScreen || ProgTVMultiChannelManager._m.IsTvPlayback) &&
                            OwnerAppWindow.WindowClassID == MultiAppWindow.EWCID.Main;

        // может упасть при подтверждении записи?
        bool isBackColorChange = mode != _LastBackColorMode;
        // A color is posted only when the mode differs from the last one applied. The posted work
        // re-checks the destroyed flag because it runs after this method returns.
        if (isBackColorChange)
        {
          Sync.UIRunAsync(() =>
          {
            try
            {
              if (!_bDestroyed)
              {
                SetBackColorMode(mode, force: false);
              }
            }
            catch
            { }
          });
        }

        // needButtons is true only for the Main window class, in fullscreen or during TV playback.
        // The volume view is switched only when that differs from its current state.
        if (_AppHeadersButtons.IsVolumeVisible != needButtons)
        {
          Sync.UIRunAsync(() =>
          {
            try
            {
              if (!_bDestroyed && _AppHeadersButtons.RootView != null)
              {
                _AppHeadersButtons.SetVolumeVisible(needButtons);
              }
            }
            catch
            { }
          });
        }
      }
    }

    private void SetBackColorMode(EBackColorMode m, bool force)
    {
      // Stored before the switch so OnSkinChange can reapply it; Unknow leaves the background
      // unchanged.
      _LastBackColorMode = m;
      switch (m)
      {
        case EBackColorMode.None:
          // Every non-transparent mode uses the second color of the skin gradient. Its alpha comes
          // from the left panel setting here, from the OSD setting for TV, and is fully opaque 255
          // for Guide.
          _RootLayout.BackgroundColor = WFBackgroudManager.CreateGradientBackgroundColor(alpha: WFBackgroudManager.GetLeftPanelTransparency())[1];
          break;
        case EBackColorMode.OSD:
          _RootLayout.BackgroundColor = MyColors.Transparent;
          break;
        case EBackColorMode.TV:
          _RootLayout.BackgroundColor = WFBackgroudManager.CreateGradientBackgroundColor(alpha: WFBackgroudManager.GetOsdTransparency())[1];
          break;
        case EBackColorMode.Guide:
          _RootLayout.BackgroundColor = WFBackgroudManager.CreateGradientBackgroundColor(alpha: 255)[1];
          break;
      }
    }

    /// <summary>
    /// Вызывается из ShowMainMenu 2 раза: Укорочеееный и нормальный
    /// </summary>
    public void SetAppCaption(string caption)
    {
      // With a caption label the text goes there. Otherwise it goes to the menu bar, which shows
      // it only when the menu has a single item.
      if (_TittleLabel != null)
      {
        _TittleLabel.Text = caption;
      }
      else
      {
        _TopMenuBar?.SetAppCaptionIsSingle(caption);
      }
    }


    public override void OnDestroy()
    {
      // Set first, so UI work already queued by OnSwitchedMode or OnSkinChange does nothing from
      // this point on.
      _bDestroyed = true;
      Dimentions.OnUpdateFontSize -= OnUpdateFontSize;
      // Ставим LockButton в положение "выкл". Будет важно при закрытии RootWindow когда видно окно TVRegion
      OwnerAppWindow.AutoHideLeftSide.bLockButtonValue = false;
      // Отключаем событие
      OwnerAppWindow.ModeSwitched -= OnSwitchedMode;
      (OwnerAppWindow as AppWindowForms).OnSkinChange -= OnSkinChange;
      if (_PlaybackEventInited)
      {
        ProgTVMultiChannelManager._m.IsTvPlaybackChanged -= IsTvPlaybackChanged;
      }

      _BackButton.OnDestroy();

      _AppHeadersButtons.OnDestroy();

      base.OnDestroy();
    }

    public override void OnMouseMove(double y)
    {
      // The visibility controller gets the pointer y together with the header's current height.
      _MainMenuVisibleController.OnMouseMove(y, _RootLayout.Height);
    }

    public override void RefreshMainMenu()
    {
      if (this._TopMenuBar != null)
      {
        // Only the menu-bar layout rebuilds; with a caption label nothing happens.
        this._TopMenuBar.RefreshMainMenu(_Case, this.IsChannelListPresent);
      }
    }

    public override void SetVisible(bool visible)
    {
      if (visible)
      {
        _RootLayout.IsVisible = true;
      }
      else
      {
        _RootLayout.IsVisible = false;
      }

      // Listeners added through AddVisibleEvent are told after each change.
      if (VisibleChanged != null)
      {
        VisibleChanged();
      }
    }

    public override bool IsSomeSubMenusOpened()
    {
      return false;
    }

    public bool IsPossible()
    {
      return true;
    }

    public bool IsVisible()
    {
      return _MainMenuVisibleController.IsVisible;
    }

    public double GetHeight()
    {
      // A hidden header takes no room, so 0 is returned whatever its last measured height.
      if (!_RootLayout.IsVisible)
      {
        return 0;
      }

      return _RootLayout.Height;
    }

    public bool FromOSD_SetVisible(bool visible)
    {
      return _MainMenuVisibleController.FromOSD_SetVisible(visible);
    }

    public bool OnMenuButton(MenuEventParams menuEventParams)
    {
      return _MainMenuVisibleController.OnMenuButton(menuEventParams);
    }

    public void OnAppWindowSize(double width, double height)
    {
      _MainMenuVisibleController.OnAppWindowSize(width, height);
    }

    public void AddVisibleEvent(SimpleEventHandler ev)
    {
      VisibleChanged += ev;
    }

    public void RemoveVisibleEvent(SimpleEventHandler ev)
    {
      VisibleChanged -= ev;
      // Besides removing the listener, this also puts this header's back button back on the
      // window.
      OwnerAppWindow.BackButton = _BackButton;
    }

    public void ResetBackButtonApi()
    {
      // Registers this header's back button with the window again, as the constructor does.
      OwnerAppWindow.BackButton = _BackButton;
    }

    public IGroup GetGroupForButtons()
    {
      // Returns null when _AppHeadersButtons is null, and the group itself is null before that
      // part's Create has run.
      if (_AppHeadersButtons == null)
      {
        return null;
      }
      return _AppHeadersButtons.PanelButtonsGroup;
    }

    private EBackColorMode _LastBackColorMode = EBackColorMode.Unknow;
    private bool _PlaybackEventInited;
  }
}
