/*
 * Shows the EPG event list by wrapping a day-grouped list view, feeding it the model's items, and
 * routing selection, clicks, keys and context menus back to EpgListModel. The constructor calls
 * OnCreate. OnCreate sets static flags on EpgEventItemModel, and EpgEventItemCell reads those
 * flags when each row is built, so the flags and the static owner window must be set before a
 * template creates cells. When the model is not in Normal mode, RefreshList disables grouping and
 * shows a flat list. Otherwise it shows the normal list. _bNoEventsMode records which mode the
 * last refresh used, so the item template is only replaced when the mode changes.
 */
using System;
using System.Collections.Generic;
using CPC.Customization;
using PriroRel.FtvAppWindows;
using PriroRel.MyViews.Helpers;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.OptionsElements;
using UIC.MenuModels;
using UIC.RightSide.UicEpg;
using UIC.UIElementModels.List;
using Xamarin.Forms;
using UIC.PlatformDepended.API;
using NoPCL;

namespace PriroRel.MyViews.UIEpg
{
    class EpgEventsListView: IEpgListView
    {
        EpgListModel                               _Model;
        BaseDaysGroupedListView                    _BaseDaysGroupedListView;

        public MyListView _ListView => _BaseDaysGroupedListView._ListView;

        /// <summary>
        /// Starts as true, so the first refresh in Normal mode always installs the item template.
        /// </summary>
        bool _bNoEventsMode = true;
        public EpgEventsListView(EpgListModel model, AppWindow w, bool forceShowDescription)
        {
            _Model = model;
            _BaseDaysGroupedListView = new BaseDaysGroupedListView(w);
            // The description is shown if either the grid setting or the caller asks for it.
            OnCreate(true, EpgGridSettings.ShowDescription || forceShowDescription);
        }
        public View OnCreate(bool isNeedDayHeaders, bool isNeedDescription)
        {
            // These statics are shared by every cell, so the most recent OnCreate decides the
            // layout of all cells created afterwards.
            EpgEventItemModel.g_bNeedDescription = isNeedDescription;
            // Default size mode allows 2 description lines; any other size mode allows 4.
            EpgEventItemModel.g_MaxDescriptionLines = _BaseDaysGroupedListView.OwnerAppWindow.DisplayState.SizeMode == DisplayState.ESizeMode.Default ? 2 : 4;
            View view = _BaseDaysGroupedListView.OnCreate(isNeedDayHeaders, _Model.ListStateAndBackground);

            // Rows only differ in height when they carry a description.
            _BaseDaysGroupedListView._ListView.HasUnevenRows = EpgEventItemModel.g_bNeedDescription;
            // Fake events that stand in for day headers cannot be focused or selected.
            _BaseDaysGroupedListView._ListView.ItemEnabledChecked += delegate(int i){
                return !_Model.ItemsList[i].Event.IsFakeEventForDayHeader;
            };

            // Assigning null drops any handler attached earlier, so after the += only this view's
            // key handler remains.
            _BaseDaysGroupedListView._ListView._FormsMyControlHelper.MyKeyPress = null;
            _BaseDaysGroupedListView._ListView._FormsMyControlHelper.MyKeyPress += MyKeyPressEventProc;

            SetGroupTemplate();
            _BaseDaysGroupedListView._ListView.ItemSelected += delegate(Object sender, SelectedItemChangedEventArgs args)
            {
                // A selected item that is not an EpgEventItemModel becomes null before it reaches
                // OnSelect.
                var item = args.SelectedItem as EpgEventItemModel;
                _Model.ListStateAndBackground.OnSelect(item, true);
            };

            _BaseDaysGroupedListView._ListView.OnItemClick2 += OnClick;
            return view;
        }
        void MyKeyPressEventProc(Object sender, UICKeyEventArgs args, ref bool handled)
        {
            handled = _Model.OnKeyPress(args);
        }
        protected virtual void OnClick(ListItemBaseModel item, EClickSource eClickSource)
        {
            _Model.Click(item, eClickSource);
        }
        public object GetViewObject()
        {
            return _ListView;
        }
        public void DoRequestFocus()
        {
            (_BaseDaysGroupedListView.OwnerAppWindow as AppWindowForms).FocusManager.DoRequestFocus(_ListView);
        }
        public UIC.UIElementModels.BaseListKeyImp.IBaseListKeyImpOwner GetBaseListKeyImpOwnerOrNull()
        {
            return _ListView;
        }
        public bool SetSelectedItem(int index, EEnsureVisibleMode evm)
        {
            // A negative index leaves the selection unchanged and reports false.
            if (index >= 0)
            {
                _ListView.IBaseListKeyImpOwner_SelectItem(index, evm);
                return true;
            }
            return false;
        }
        protected virtual void SetGroupTemplate()
        {
            _BaseDaysGroupedListView._ListView.GroupHeaderTemplate = new DataTemplate(typeof(BaseDaysGroupedListView.EpgEventDayCell));
        }
        void SetNormalItemTemplate()
        {
            // Set before the template is created so that the context menus of new cells use this
            // model's window.
            EpgEventItemCell.OwnerAppWindow = _Model.OwnerAppWindow;
            _ListView.ItemTemplate = new DataTemplate(typeof(EpgEventItemCell));
        }
        void SetEmptyTemplate()
        {
            SetNormalItemTemplate();
        }
        public void InitToolbar(IUIKeyEvent keyEvents, SimpleEventHandler focusOnToolbar)
        {
            _ListView.UIKeyEvent = keyEvents;

            _BaseDaysGroupedListView.OnRequestFocusOnToolBar += focusOnToolbar;
        }
        public void RefreshList(bool isSearch)
        {
            if (_ListView != null)
            {
                // The items are copied into a new object list and applied between BatchBegin and
                // BatchCommit, so the list is updated in one batch.
                _ListView.BatchBegin();

                int index = -1;
                List<object> itemsList = new List<object>();
                itemsList.AddRange(_Model.ItemsList);

                if (_Model.EventsMode != EpgListModel.EEventsMode.Normal)
                {
                    _ListView.IsGroupingEnabled = false;
                    // The template is reset only when coming from Normal mode or when none is set
                    // yet. The empty template is the same cell template as the normal one.
                    if (!_bNoEventsMode || _ListView.ItemTemplate == null)
                        SetEmptyTemplate();
                    _ListView.SetItems(itemsList, -1, true, true);
                    _bNoEventsMode = true;
                }
                else
                {
                    // The template is reset only when leaving the no-events mode or when none is
                    // set yet.
                    if (_bNoEventsMode || _ListView.ItemTemplate == null)
                        SetNormalItemTemplate();
                    _ListView.SetItems(itemsList, index, false, true);
                    if (index >= 0 && _Model.ItemsList.Count > index)
                    {
                        _ListView.ListStateAndBackground.OnMarkedItem(_Model.ItemsList[index], true);
                    }
                    _bNoEventsMode = false;
                }

                _ListView.BatchCommit();
            }
        }
        public bool IsSupportEmptyNode()
        {
            return false;
        }
        public void OnBeforeDestroyView()
        {
        }
        public void UpdateShowDescription2(bool isNeedDescription)
        {
            // Recreating the template makes new cells read the current static description flags.
            SetNormalItemTemplate();
        }

        /// <summary>
        /// Row cell whose layout is fixed at construction from EpgEventItemModel's static flags. A
        /// mark strip and the caption share row 0, and an optional description takes row 1.
        /// </summary>
        public class EpgEventItemCell : MyListView.ListItemViewCellBase
        {
            FocusableGrid                              _MainLayout;
            public static AppWindow                    OwnerAppWindow;

            public EpgEventItemCell()
            {
                _MainLayout         = new FocusableGrid();
                _MainLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto});
                _MainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var markGrid                    = new DefaultFrameworkGrid("mark");
                markGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("RightMarkColor"));
                markGrid.WidthRequest           = 8;
                markGrid.HorizontalOptions      = LayoutOptions.End;
                _MainLayout.GridAdd(markGrid, 0, 0);
                {
                    var label = new CaptionLabel();

                    // Without a description, the caption is limited to one line and carries the
                    // bottom padding itself. With a description, that bottom padding moves to the
                    // description label.
                    if (!EpgEventItemModel.g_bNeedDescription)
                        label.MaxLines = 1;

                    label.SetBinding(Label.TextProperty, new Binding("Caption") );
                    label.Padding                   =  new Thickness(Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, EpgEventItemModel.g_bNeedDescription ? 0 : Dimentions.VerticalDivForElements);
                    label.SetBinding(Label.HorizontalTextAlignmentProperty, new Binding("HorizontalTextAlignment") );

                    _MainLayout.GridAdd(label, 0, 0);
                }
                if (EpgEventItemModel.g_bNeedDescription)
                {
                    _MainLayout.RowDefinitions.Add(new RowDefinition {Height = GridLength.Auto});
                    _MainLayout.RowSpacing               = 0;
                    var label = new DescriptionLabel {};
                    label.SetBinding(Label.TextProperty, new Binding("Description"));
                    label.SetBinding(VisualElement.IsVisibleProperty, new Binding("DescrVisible"));
                    label.VerticalOptions           = LayoutOptions.Fill;
                    label.Margin                    = new Thickness(0, Dimentions.CaptionAndDescriptionMinusDiv, 0, 0);
                    label.MaxLines                  = EpgEventItemModel.g_MaxDescriptionLines;
                    label.FontSize                  = Dimentions.Font_Medium;
                    label.Padding                   =  new Thickness(Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements);
                    _MainLayout.GridAdd(label, 0, 1);
                    // The mark strip spans both rows so it runs alongside the caption and the
                    // description.
                    Grid.SetRowSpan(markGrid, 2);
                }
                // Cells take focus themselves only on Windows-family platforms and WindowsPhone7.
                bool focusThis = GlobalCPC.IsAnyWindowsCpcPlatform || GlobalCPC.CpcPlatform == ECpcPlatform.WindowsPhone7;
                AfterConstructor(_MainLayout, focusThis);
                View = _MainLayout;
                _MainLayout.SizeChanged += MainLayout_SizeChanged;
                InitContextMenu();
            }
            void InitContextMenu()
            {
                // The menu is built each time it opens, from the cell's current BindingContext,
                // with the event passed as the tag. If the context is not an EpgEventItemModel, no
                // menu is produced.
                Menus.InitContextMenu(_MainLayout, delegate {
                    var item = BindingContext as EpgEventItemModel;
                    if(item != null)
                        return new UicMenuItemListResult(MenuModelsFactory.CreateMenus3(OwnerAppWindow, EMenuMode.EventsListContextMenu,             new DlgPanelInitParams {TagForResultOrSecondParam=item.Event}, out int selectedIndex, true));
                    return null;
                    });
            }

            void MainLayout_SizeChanged(object sender, EventArgs e)
            {
            }
        }
    }

}
