/*
 * A WPF ListView of guide events for one channel. It registers itself as the item factory of
 * EpgListItemModelsList, so the list's items are WpfEpgEventItemModel, and RefreshList binds that
 * list directly as ItemsSource. Only the OK key is handled: key-down arms a long-press detector,
 * and key-up clicks the current event with KeyPress or LongKeyPress, while other keys pass
 * through. The current event index lives in _oldSelectedIndex, apart from WPF SelectedIndex, which
 * stays -1 while the list lacks focus. SetFocusedIndexValue keeps both in step and refreshes the
 * backgrounds of the affected rows.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using UIC.RightSide.UicEpg;
using System;
using System.Windows.Media;
using Xamarin.Forms.Platform.WPF;
using PriroRel.WPF.Code;
using PriroRel.FtvAppWindows;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.Managers;
using PriroRel.MyViews.UIEpg;
using BaseTypes;
using static UIC.RightSide.UicEpg.EpgListItemModelsList;
using UIC.RightSide.Scheduler;
using EPG.Data;
using PriroRel.Code;
using UIC.UIElementModels.List;

namespace PriroRel.WPF.Renderers.NativeEpg
{
  internal class WpfEpgEventsListView : System.Windows.Controls.ListView, IEpgEventListView,
    UIC.UIElementModels.BaseListKeyImp.IBaseListKeyImpOwner,
    IItemFactory
  {
    internal NativeEpgEventsListView _View;
    EpgListItemModelsList _ItemsList;
    EpgListModel _EpgListModel;
    bool _LastItemIsEmpty = false;
    public WpfEpgEventsListView(NativeEpgEventsListView v)
    {
      _View = v;
      _EpgListModel = _View._FormsView._Model;
      _ItemsList = _EpgListModel.ItemsList;
      // Set here so every item the list creates afterwards comes from CreateItem below.
      _ItemsList.ItemFactory = this;
      ItemTemplate = (DataTemplate)Application.Current.Resources["CellTemplate"];
      Style = (Style)Application.Current.Resources["ChannelListListViewTemplate"];
      var q = GroupStyle;
      PreviewMouseDown += WpfEpgEventsListView_MouseDown;
      PreviewMouseUp += WpfEpgEventsListView_PreviewMouseUp;
      PreviewKeyDown += WpfEpgEventsListView_PreviewKeyDown;
      PreviewKeyUp += WpfEpgEventsListView_PreviewKeyUp;

      this.SelectionMode = System.Windows.Controls.SelectionMode.Single;
      Focusable = true;
      // The static main brush is shared by all event items.
      WpfEpgEventItemModel._MainColor = new SolidColorBrush(ProgSharedRes.MyColors.MainColor.ToMediaColor());

      // The height cap is read once here from the main window's screen height.
      this.MaxHeight = UIC.AppWindows.AppWindowsManager.MainWindow.DisplayState.ScreenHeightDip;
      // The guide context menu is attached with the channel list's node that is current at
      // construction time.
      PriroRel.Code.FtvPopupMenus.SetGuideContextMenu(this, false, _EpgListModel.OwnerAppWindow.ChannelListState.CurrentNode, _EpgListModel.OwnerAppWindow);
    }

    LongTouchDurationDetector _LongTouchDetector = new LongTouchDurationDetector();
    private LongKeyPressDetector3 _LongPressDetector = new LongKeyPressDetector3();
    /// <summary>
    /// On OK release the current event (kept while focus is lost) is clicked with KeyPress, or with
    /// LongKeyPress when the detector reports a long press. The key counts as handled even when
    /// there is no valid current event.
    /// </summary>
    void WpfEpgEventsListView_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
    {
      var keyArgs = KeyConvertor.ToCPC(e);
      if (MyKeycodes.IsOKKey(keyArgs))
      {
        var index = IBaseListKeyImpOwner_GetCurrentItemIndex();
        if (index >= 0 && index < _ItemsList.Count)
        {
          var m = _ItemsList[index];
          if (_LongPressDetector.OnUp(keyArgs) == LongKeyPressDetector3.EUpResult.LongPress)
            _View.Model.Click(m, UIC.UIElementModels.List.EClickSource.LongKeyPress);
          else
            _View.Model.Click(m, UIC.UIElementModels.List.EClickSource.KeyPress);
        }
        e.Handled = true;
      }
      else
        e.Handled = false;
    }
    /// <summary>
    /// Non-OK keys are left unhandled so they can be processed by other handlers.
    /// </summary>
    void WpfEpgEventsListView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      var keyArgs = KeyConvertor.ToCPC(e);
      if (MyKeycodes.IsOKKey(keyArgs))
      {
        _LongPressDetector.OnDown(keyArgs);
        e.Handled = true;
      }
      else
        e.Handled = false;
    }

    int GetClickItemIndex(object OriginalSource)
    {
      System.Windows.FrameworkElement fe = (System.Windows.FrameworkElement)OriginalSource;
      var n = (System.Windows.Controls.ListViewItem)this.ItemContainerGenerator.ContainerFromItem(fe.DataContext);
      if (n != null)
      {
        var item = n.DataContext;
        if (!(item is PriroRel.WPF.Renderers.NativeChannelList.EmptyListModel))
          return this.Items.IndexOf(item);
      }
      return -1;
    }

    private void WpfEpgEventsListView_PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
      if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
      {
        var index = GetClickItemIndex(e.OriginalSource);
        if (index >= 0)
        {
          // SetCurrentEvent then selects the row even when the list lacks focus. Handled stays
          // false so the ListView's own mouse handling still runs.
          SetFocusedIndexValue(index, true);
          var e1 = _ItemsList[index];
          (_View.Renderer as WpfEpgEventsListView).SetCurrentEvent(index);
          if (_LongTouchDetector.OnUp())
            _View.Model.Click(e1, UIC.UIElementModels.List.EClickSource.LongTouch);
          else
            _View.Model.Click(e1, UIC.UIElementModels.List.EClickSource.TouchScreen);
        }
        e.Handled = false;
      }
    }

    /// <summary>
    /// A right press only moves the current event; the context menu attached in the constructor
    /// handles the rest.
    /// </summary>
    private void WpfEpgEventsListView_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
      {
        var index = GetClickItemIndex(e.OriginalSource);
        if (index >= 0)
        {
          SetFocusedIndexValue(index, true);
          var _Event = _ItemsList[index];
        }
      }
      else if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
        _LongTouchDetector.OnDown();
      e.Handled = false;
    }

    #region IChannelListView
    public void OnDestroy()
    {
    }

    public void AfterFormsRendererInit(NativeViews.Helpers.RendererNavigationHelper helper)
    {
    }

    int _oldSelectedIndex = -1;
    /// <summary>
    /// On gain, selection is restored from _oldSelectedIndex without resetting it, because that
    /// field holds the current event. On loss, only the visible selection is cleared. Exceptions
    /// are swallowed.
    /// </summary>
    public void MyOnFocusChanged(bool hasFocus)
    {
      try
      {
        if (hasFocus)
        {
          Focus();
          if (_oldSelectedIndex >= 0 && SelectedIndex < 0)
            SelectedIndex = _oldSelectedIndex;
        }
        else
          SelectedIndex = -1;
      }
      catch
      {
      }
    }

    public void AfterCreate()
    {
    }

    /// <summary>
    /// Key navigation makes the row current and scrolls to it; evm is ignored.
    /// </summary>
    public void IBaseListKeyImpOwner_SelectItem(int index, EEnsureVisibleMode evm)
    {
      SetFocusedIndexValue(index, false);

      EnsureVisible(index);
    }

    public bool IBaseListKeyImpOwner_IsEnabled(int index)
    {
      return true;
    }

    public bool IBaseListKeyImpOwner_IsBackButtonEnabled()
    {
      return true;
    }

    public void IBaseListKeyImpOwner_ToBackButton()
    {
    }

    public int IBaseListKeyImpOwner_GetItemCount()
    {
      return _ItemsList.Count;
    }

    public void SetCurrentEvent(int index)
    {
      SelectedIndex = _oldSelectedIndex = index;
    }

    /// <summary>
    /// Unlike SelectedIndex, this value survives loss of focus.
    /// </summary>
    public int IBaseListKeyImpOwner_GetCurrentItemIndex()
    {
      return _oldSelectedIndex;
    }

    public int IBaseListKeyImpOwner_GetPageUpDownCount()
    {
      return 10;
    }

    public void EnsureVisible(int index)
    {
      if (index >= 0)
      {
        ScrollIntoView(Items[index]);
      }
    }

    public void RequestFocus()
    {
      ((UIC.AppWindows.AppWindowsManager.CurrentWindow as AppWindowForms).FocusManager).DoRequestFocus(_View);
    }

    /// <summary>
    /// Example: current 3, index 5 with focus gives SelectedIndex 5 and refreshes rows 5 and 3;
    /// without focus SelectedIndex becomes -1 but row 5 is still current. An out-of-range index
    /// clears the current event and refreshes the old row.
    /// </summary>
    public void SetFocusedIndexValue(int index, bool withUpdate)
    {
      if (index >= 0 && Items.Count > index)
      {
        int old = _oldSelectedIndex;
        _oldSelectedIndex = index;
        SelectedIndex = IsFocused ? index : -1;
        _ItemsList[index].UpdateBackgroundColor();
        if (old >= 0 && old != index)
          _ItemsList[old].UpdateBackgroundColor();
      }
      else
      {
        SelectedIndex = -1;
        int old = _oldSelectedIndex;

        _oldSelectedIndex = -1;
        if (old >= 0)
          (_ItemsList[old] as WpfEpgEventItemModel).UpdateBackgroundColor();
      }
    }
    #endregion

    #region IItemFactory

    public EpgEventItemModel CreateItem(EpgEventItemModel.EpgEventItemModelParams p, EpgEvent ev)
    {
      return new WpfEpgEventItemModel(p, ev);
    }
    #endregion
    /// <summary>
    /// Clears the mark and the current event, picks the template from the events mode, and binds
    /// the shared item list.
    /// </summary>
    public void RefreshList()
    {
      _EpgListModel.ListStateAndBackground.OnMarkedItem(null, false);
      _oldSelectedIndex = -1;
      SetItemTemplateType(_EpgListModel.EventsMode != UIC.RightSide.UicEpg.EpgListModel.EEventsMode.Normal);
      this.ItemsSource = _ItemsList;
      this.EndInit();
    }

    public bool IsNoEvents()
    {
      return _EpgListModel.EventsMode != UIC.RightSide.UicEpg.EpgListModel.EEventsMode.Normal;
    }

    /// <summary>
    /// Marks the item, makes it current and scrolls to it; a negative index changes nothing and
    /// returns false.
    /// </summary>
    public bool SetSelectedItem(int index, EEnsureVisibleMode evm)
    {
      if (index >= 0)
      {
        _EpgListModel.ListStateAndBackground.OnMarkedItem(_EpgListModel.ItemsList[index], true);
        SetFocusedIndexValue(index, false);
        EnsureVisible(index);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Any non-Normal events mode reuses the channel list's empty-list template. Otherwise
    /// g_bNeedDescription chooses between the templates with and without description.
    /// </summary>
    void SetItemTemplateType(bool isEmpty)
    {
      _LastItemIsEmpty = isEmpty;
      if (isEmpty)
        ItemTemplate = (DataTemplate)Application.Current.Resources["ChannelListItem_EmptyList"];
      else
      {
        if (EpgEventItemModel.g_bNeedDescription)
          ItemTemplate = (DataTemplate)Application.Current.Resources["EpgEventItem_WithDescr"];
        else
          ItemTemplate = (DataTemplate)Application.Current.Resources["EpgEventItem_OnlyCaption"];
      }
    }


    public void UpdateListEditMode()
    {
    }
  }
}
