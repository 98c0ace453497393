/*
 * A WPF ListView that renders a ChannelListModel. It builds one WpfChannelItemModel per model
 * node, picks an item template from the layout mode, and forwards mouse and key input to the
 * model. Key presses pass through a long-press detector before reaching _Model.OnKeyPress. A
 * left-button press starts a long-touch timer that the release reads, and clicks select and scroll
 * before calling _Model.Click. SetNodes2 has to run before the item-based calls
 * (UpdateChannelLogo, UpdateChannelAttrs, SetSpecialItemMark), because it fills ItemsSource and
 * _ItemsForMarkIndex. The constructor subscribes to screen-size changes, and OnDestroy removes
 * that handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using BaseTypes;
using ChList;
using PriroRel.WPF.Code;
using UIC.ChannelList;
using UIC.Managers;
using PriroRel.FtvAppWindows;

using System.Windows.Media;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC;
using UIC.UIElementModels.List;

namespace PriroRel.WPF.Renderers.NativeChannelList
{
  internal class WpfChannelListView : System.Windows.Controls.ListView, IChannelListView, PriroRel.Code.FtvPopupMenus.IChannelListContextMenuOwner
  {

    Xamarin.Forms.View _View;
    ChannelListModel _Model;
    /// <summary>
    /// Static, so it is shared by every instance: the latest SetNodes2 call on any channel list
    /// overwrites it.
    /// </summary>
    public static UIC.ChannelList.ChannelItemBaseModel.EMode _CreatingMode;
    /// <summary>
    /// Starts true so that the first OnDestroy removes the resize handler, and any later call does
    /// nothing.
    /// </summary>
    private bool _bInited = true;
    public WpfChannelListView(ChannelListModel model, Xamarin.Forms.View v)
    {
      // These progress brushes are static on WpfChannelItemModel, so building any channel list
      // view replaces them for all items.
      WpfChannelItemModel.g_ProgressBackColor = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.ProgressBarBackground));
      WpfChannelItemModel.g_ProgressValueColor = new System.Windows.Media.SolidColorBrush(WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.ProgressBarForeground));

      _Model = model;
      _View = v;
      // CellTemplate only applies until SetNodes2 picks a layout-specific template through
      // SetItemTemplateType.
      ItemTemplate = (DataTemplate)Application.Current.Resources["CellTemplate"];
      Style = (Style)Application.Current.Resources["ChannelListListViewTemplate"];

      PreviewMouseDown += WpfChannelListView_MouseDown;
      PreviewMouseUp += WpfChannelListView_PreviewMouseUp;
      PreviewKeyDown += WpfChannelListView_PreviewKeyDown;
      PreviewKeyUp += WpfChannelListView_PreviewKeyUp;

      this.SelectionMode = System.Windows.Controls.SelectionMode.Single;
      Focusable = true;

      // Caps the list at the screen height in DIPs; OnDisplayResize repeats this whenever the
      // screen size changes.
      this.MaxHeight = _Model.OwnerAppWindow.DisplayState.ScreenHeightDip;
      _Model.OwnerAppWindow.DisplayState.OnScreenSizeChanged += OnDisplayResize;
    }

    private void OnDisplayResize(object sender, EventArgs e)
    {
      this.MaxHeight = _Model.OwnerAppWindow.DisplayState.ScreenHeightDip;
    }

    private LongTouchDurationDetector _LongTouchDetector = new LongTouchDurationDetector();
    private LongKeyPressDetector3 _LongPressDetector = new LongKeyPressDetector3();
    private Key _LastKey;
    /// <summary>
    /// The detector compares this release with the OnDown recorded in PreviewKeyDown to flag a long
    /// press. The last constructor argument is true here and false on key-down, so the model can
    /// tell the two apart.
    /// </summary>
    void WpfChannelListView_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
    {
      var keyArgs = KeyConvertor.ToCPC(e);
      var evv = new UIC.Helpers.UICKeyEventArgs(keyArgs, e.IsRepeat ? 1 : 0, true);
      evv.bIsLongPress = _LongPressDetector.OnUp(keyArgs) == LongKeyPressDetector3.EUpResult.LongPress;
      if (_Model.OnKeyPress(evv))
        e.Handled = true;
    }
    void WpfChannelListView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      var keyArgs = KeyConvertor.ToCPC(e);
      _LongPressDetector.OnDown(keyArgs);
      _LastKey = e.Key;
      if (_Model.OnKeyPress(new UICKeyEventArgs(keyArgs, e.IsRepeat ? 1 : 0, false)))
      {
        e.Handled = true;
        return;
      }
    }

    /// <summary>
    /// Maps the clicked visual element to its row through its DataContext. It returns -1 when that
    /// DataContext has no item container in this list, or when the row is the EmptyListModel shown
    /// for an empty list.
    /// </summary>
    int GetClickItemIndex(object OriginalSource)
    {
      System.Windows.FrameworkElement fe = (System.Windows.FrameworkElement)OriginalSource;
      var n = (System.Windows.Controls.ListViewItem)this.ItemContainerGenerator.ContainerFromItem(fe.DataContext);
      if (n != null)
      {
        var item = n.DataContext;
        if (!(item is EmptyListModel))
          return this.Items.IndexOf(item);
      }
      return -1;
    }

    private void WpfChannelListView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
      if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
      {
        var index = GetClickItemIndex(e.OriginalSource);
        if (index >= 0)
        {
          // Order matters: ScrollToPosition2 reaches EnsureVisible, which passes the row to
          // ListStateAndBackground.OnSelect before Click reads
          // ListStateAndBackground.SelectedItem.
          MarkFocusedIndexValue(index);
          ScrollToPosition2(index, true, UIC.Helpers.EEnsureVisibleMode.Top);
          // OnUp reports whether the button was held long enough since the OnDown in the preview
          // mouse-down handler.
          _Model.Click(_Model.ListStateAndBackground.SelectedItem, (_LongTouchDetector.OnUp()) ? UIC.UIElementModels.List.EClickSource.LongTouch : UIC.UIElementModels.List.EClickSource.TouchScreen);
        }
      }
    }

    /// <summary>
    /// A right press selects and scrolls to the row. It calls Click with RightMouseButton only when
    /// FtvPopupMenus.IsPossible is false; otherwise the press just selects the row.
    /// </summary>
    private void WpfChannelListView_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
      {
        var index = GetClickItemIndex(e.OriginalSource);
        if (index >= 0)
        {
          MarkFocusedIndexValue(index);
          ScrollToPosition2(index, true, UIC.Helpers.EEnsureVisibleMode.Top);
          if (!PriroRel.Code.FtvPopupMenus.IsPossible)
            _Model.Click(_Model.ListStateAndBackground.SelectedItem, UIC.UIElementModels.List.EClickSource.RightMouseButton);
        }
      }
      else if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
        _LongTouchDetector.OnDown();
    }

    #region IChannelListView
    public void AfterFormsRendererInit(NativeViews.Helpers.RendererNavigationHelper helper)
    {
    }

    int _oldSelectedIndex = -1;
    /// <summary>
    /// On focus loss the selection is saved and cleared, so no row shows as selected. On regain it
    /// is restored only if nothing was selected meanwhile. Example: row 4 selected, focus lost
    /// gives _oldSelectedIndex 4 and SelectedIndex -1; focus regained gives SelectedIndex 4 and
    /// _oldSelectedIndex -1. Exceptions are swallowed.
    /// </summary>
    public void MyOnFocusChanged(bool hasFocus)
    {
      try
      {
        if (hasFocus)
        {
          if (_oldSelectedIndex >= 0 && SelectedIndex < 0)
            SelectedIndex = _oldSelectedIndex;
          _oldSelectedIndex = -1;
        }
        else
        {
          _oldSelectedIndex = SelectedIndex;
          SelectedIndex = -1;
        }
      }
      catch
      {
      }
    }

    public void AfterCreate()
    {
    }


    List<object> _ItemsForMarkIndex;
    bool _bLastTimeInEmptyMode = false;
    ETreeLayoutStyle _LastChListStyleForLogos;
    private UIC.ChannelList.ChannelItemBaseModel.EMode _LastItemTemplateType;

    public bool IsNeedAdditionRefreshAfterCreateList()
    {
      return false;
    }

    /// <summary>
    /// This view always lays items out in one column.
    /// </summary>
    public int GetSpanCountOrOne()
    {
      return 1;
    }

    /// <summary>
    /// The smooth and evm arguments are ignored. Unlike EnsureVisible, a negative index does
    /// nothing here and leaves the model's selection unchanged.
    /// </summary>
    public void ScrollToPosition2(int index, bool smooth, UIC.Helpers.EEnsureVisibleMode evm)
    {
      if (index >= 0)
      {
        EnsureVisible(index);
      }
    }

    /// <summary>
    /// Scrolls to the row and reports it to the model as selected; a negative index tells the model
    /// nothing is selected.
    /// </summary>
    public void EnsureVisible(int index)
    {
      if (index >= 0)
      {
        ScrollIntoView(Items[index]);
        _Model.ListStateAndBackground.OnSelect(Items[index] as ChannelItemBaseModel, true);
      }
      else
        _Model.ListStateAndBackground.OnSelect(null, true);
    }

    public int GetPageUpDownCount()
    {
      return 10;
    }

    public void RefreshGuideTimer()
    {
    }
    public void RequestFocus()
    {
      ((UIC.AppWindows.AppWindowsManager.CurrentWindow as AppWindowForms).FocusManager).DoRequestFocus(_View);
    }

    public void EnableEditMode(bool en)
    {
    }

    public void EnableFocusable(bool v)
    {
    }
    public void MyNotifyItemChanged(int index)
    {
    }
    public bool MyNotifyDataSetChanged2(int newFocused)
    {
      return false;
    }
    public void MyNotifyItemMoved(int fromPosition, int toPosition)
    {
    }
    public void MyNotifyItemRemoved(int index)
    {
    }
    /// <summary>
    /// The WPF SelectedIndex, which is -1 while the list lacks focus because MyOnFocusChanged
    /// clears it.
    /// </summary>
    public int GetFocusedIndex()
    {
      return SelectedIndex;
    }

    /// <summary>
    /// An out-of-range index clears the selection instead of throwing: index 7 in a 5-item list
    /// gives -1.
    /// </summary>
    public void MarkFocusedIndexValue(int index)
    {
      if (index >= 0 && Items.Count > index)
        SelectedIndex = index;
      else
        SelectedIndex = -1;
    }


    public void OnDestroy()
    {
      if (_bInited)
      {
        _bInited = false;
        _Model.OwnerAppWindow.DisplayState.OnScreenSizeChanged -= OnDisplayResize;
      }
    }

    public void UpdateChannelLogo(ChannelID id)
    {
      // The model index is used directly as the row index, which holds because SetNodes2 creates
      // rows in GetNode order.
      var index = _Model.Find(id);
      if (index < 0)
        return;
      ((WpfChannelItemModel)Items[index]).UpdateLogo();
    }

    public void UpdateChannelAttrs(ChList.Node node)
    {
      // The empty list's only item is its placeholder, which has no attributes.
      if (Items == null || _bLastTimeInEmptyMode)
        return;

      // A null node refreshes every row; otherwise only the first row whose Node matches is
      // refreshed.
      if (node == null)
      {
        foreach(UIC.ChannelList.ChannelItemBaseModel model in Items)
          model.UpdateAttrs();
      }
      else
      {
        foreach (UIC.ChannelList.ChannelItemBaseModel model in Items)
          if (model.Node == node)
          {
            model.UpdateAttrs();
            break;
          }
      }
    }

    public void SetNodes2(ChannelListViewSetNodesParams p)
    {
      _LastChListStyleForLogos = p.LogoStyle;

      // The MarkPlayingWithoutDescr logo style turns item descriptions off.
      _Model.ChListLayoutCreatorParams._bNoDescription = (p.LogoStyle == ETreeLayoutStyle.MarkPlayingWithoutDescr);
      // Clears the marked item before the rows are rebuilt.
      _Model.ListStateAndBackground.OnMarkedItem(null, false);
      _Model.ChListLayoutCreatorParams.OnChangeLauout(p.LogoPresent, p.IsDescrPresent);
      if (p.Focusable)
        Focus();
      _CreatingMode = ChListLayoutCreatorParams2.SelectChannelItemLayoutMode(p, _Model._ColumnMode);

      // ManymColumns is mapped to LogoOnly for both item creation and template choice; every other
      // mode passes through unchanged.
      var sampleMode = _CreatingMode == UIC.ChannelList.ChannelItemBaseModel.EMode.ManymColumns ? UIC.ChannelList.ChannelItemBaseModel.EMode.LogoOnly : _CreatingMode;
      UIC.ChannelList.ChannelItemBaseModel.CreateParams cp = new UIC.ChannelList.ChannelItemBaseModel.CreateParams(_Model.ListStateAndBackground, _Model, _Model.ChListLayoutCreatorParams, sampleMode);

      var list = new List<object>();
      bool noChannels = false;
      var nmCount = _Model.GetItemCount();
      for (int n = 0; n < nmCount; n++)
      {
        list.Add(new WpfChannelItemModel(cp, _Model.GetNode(n)));
      }

      noChannels = list.Count == 0;
      // BeginInit and EndInit bracket the ItemsSource swap and template change.
      BeginInit();
      // With no nodes, a single EmptyListModel row is shown with the Empty template.
      // GetClickItemIndex ignores that row, and UpdateChannelAttrs skips it through
      // _bLastTimeInEmptyMode.
      if (noChannels)
      {
        sampleMode = UIC.ChannelList.ChannelItemBaseModel.EMode.Empty;
        list.Add(new EmptyListModel());
      }
      this.ItemsSource = list;
      // The same list is kept so SetSpecialItemMark can look up rows by index.
      _ItemsForMarkIndex = list;

      SetItemTemplateType(sampleMode);
      EndInit();
      _bLastTimeInEmptyMode = noChannels;
    }
    /// <summary>
    /// Sets the shared item layout mode and picks the matching template. LogoWithCaption and
    /// LogoOnly share one template, and any mode not listed keeps the current template.
    /// </summary>
    void SetItemTemplateType(UIC.ChannelList.ChannelItemBaseModel.EMode t)
    {
      UIC.ChannelList.ChannelItemBaseModel.SetLayoutMode(t);
      switch (t)
      {
        case UIC.ChannelList.ChannelItemBaseModel.EMode.Empty:
          ItemTemplate = (DataTemplate)Application.Current.Resources["ChannelListItem_EmptyList"];
          break;
        case UIC.ChannelList.ChannelItemBaseModel.EMode.WithUsualDescription:
        case UIC.ChannelList.ChannelItemBaseModel.EMode.WithSmallDescription:
          ItemTemplate = (DataTemplate)Application.Current.Resources["ChannelListItem_WithoutLogo"];
          break;
        case UIC.ChannelList.ChannelItemBaseModel.EMode.LogoWithCaption:
          ItemTemplate = (DataTemplate)Application.Current.Resources["ChannelListItem_Logo"];
          break;

        case UIC.ChannelList.ChannelItemBaseModel.EMode.LogoOnly:
          ItemTemplate = (DataTemplate)Application.Current.Resources["ChannelListItem_Logo"];
          break;
      }
      bool smallDescr = t == UIC.ChannelList.ChannelItemBaseModel.EMode.WithSmallDescription || t == UIC.ChannelList.ChannelItemBaseModel.EMode.WithUsualDescription;
      // In the two description modes the logo's right margin is
      // Dimentions.SmallLogoAndCaptionDivSpace; in all other modes it is 5.
      WpfChannelItemModel.g_LogoMargin = new Thickness(0, 0, (smallDescr ? Dimentions.SmallLogoAndCaptionDivSpace : 5), 0);
      _LastItemTemplateType = t;
    }
    #endregion


    public void SetSpecialItemMark(int index)
    {
      // A negative index clears the mark; otherwise the row at that index of the last SetNodes2
      // list is marked.
      _Model.ListStateAndBackground.OnMarkedItem(index < 0 ? null : (UIC.UIElementModels.List.ListItemBaseModel)_ItemsForMarkIndex[index], true);
    }

    public void UpdateListEditMode()
    {
    }

    public ChList.Node IChannelListContextMenuOwner_GetCurrentNode()
    {
      // Returns the node of the selected row, or null when no row is selected, such as while the
      // list lacks focus.
      var n = this.GetFocusedIndex();
      if (n < 0)
        return null;
      return _Model.GetNode(n);
    }
  }
}
