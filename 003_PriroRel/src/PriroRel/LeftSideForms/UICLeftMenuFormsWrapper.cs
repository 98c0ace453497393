/*
 * Builds and runs one left-menu page. CreateView has DlgPanelsFactory create a dialog model that
 * fills a vertical group through a UIElementModelsViewCreator. The group is then used either
 * directly, in fill-to-parent modes with a list view from the model, or inside a ScrollView with a
 * buttons panel and a key handler. Sizes are unknown at creation, so TryAfterRealAddView is
 * retried from SizeChanged handlers until layout allows it. AfterRealAddView then runs once to
 * call AfterCreateLeftPanel and set initial focus. The flags _bAdded, _bAfterRealAddViewComplited
 * and _bBeforeDestroy guard these steps and are reset on each CreateView.
 */
using System;
using CPC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.UIElementModels;
using UIC;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using UIC.Managers;
using UIC.Helpers;
using UIC.Layouts;
using PriroRel.UIElements;

namespace PriroRel.LeftSideForms
{
	/// <summary>
	/// The wrapper is passed twice to the view creator, once for each interface it implements.
	/// </summary>
	public class UICLeftMenuFormsWrapper: UIElementModelsViewCreator.IButtonsControl, UIElementModelsViewCreator.ILeftMenuPageOwnerApi
	{
		private BaseDlgPanel					_Model;
		private ELeftSideMode				    _Mode;
		private DlgPanelInitParams             _Params;
		private IGroup                         _Parent;

		/// <summary>
		/// Created only in the ScrollView branch; in fill-to-parent modes it stays null, so
		/// FindFocus and the focus-cycling commands do nothing there.
		/// </summary>
		protected MenuListKeyImp				_MenuListKeyImp;

		View _MainLayout;
		View _ListView;
		LeftSideButtonsPanel _ButtonsPanel;

		public BaseDlgPanel Model { get { return _Model; } }
		public ELeftSideMode Mode { get { return _Mode; } }
		public LeftSideButtonsPanel ButtonsPanel { get { return _ButtonsPanel; } }
		public bool bRightOptionsMode = false;

		public UICLeftMenuFormsWrapper(DlgPanelInitParams p, ELeftSideMode mode, bool bRightOptionsMode, AppWindow wnd)
		{
			_Mode = mode;
			_Params = p;
			_ButtonsPanel = new LeftSideButtonsPanel(this, wnd);
			this.bRightOptionsMode = bRightOptionsMode;
		}

		/// <summary>
		/// -1 means no focused item. The value is read back from the create params after the
		/// factory runs and fed into the next CreateView, so a rebuild of the same wrapper starts
		/// from it.
		/// </summary>
		int _InitFocusedIndex = -1;

		public View CreateView(MyBundle state, IGroup dbgParent, ref View buttonsLayoutOrNull)
		{
			// Resetting the flags and the list lets one wrapper build its view again after an
			// earlier build.
			_ListView = null;
			_bBeforeDestroy = false;
			_bAdded = false;
			_bAfterRealAddViewComplited = false;
			// For a channel list the caller's group is filled directly. Otherwise a fresh grid is
			// wrapped in a group, and that grid becomes the view returned by IGroup_GetParent.
			if (IsChannelList())
			{ 
				_Parent = dbgParent;
			}
			else
			{
				var grid = new DefaultFrameworkGrid("UICLeftMenuWrapper.g");
				grid.VerticalOptions = LayoutOptions.FillAndExpand;
				_Parent = new MyGridGroupVert(grid);
			}

			var cp = new DlgPanelsFactory.CreateParams(_Mode, _Params, state, new UIElementModelsViewCreator(_Parent, this, this),   _ButtonsPanel.OwnerAppWindow,  bRightOptionsMode, _InitFocusedIndex);
			_Model = DlgPanelsFactory.Create(cp, _Params);
			_InitFocusedIndex = cp.FocusedItem;

			// In fill-to-parent modes the grid itself is the main layout. The list is placed now
			// only if the grid already has height; otherwise the SizeChanged path places it.
			if (BaseDlgPanel.IsNeedFillToParent(_Mode))
			{
				(_Parent.IGroup_GetParent() as View).VerticalOptions = LayoutOptions.FillAndExpand;

				_MainLayout = _Parent.IGroup_GetParent() as View;
				if ((_Parent.IGroup_GetParent() as View).Height > 0)
					TryAddListToParentIfNeed();
			}
			else
			{
				// The ScrollView's right padding equals the platform scrollbar width, which keeps
				// the content clear of the bar.
				var sv = new ScrollView();

				(_Parent.IGroup_GetParent() as View).VerticalOptions = LayoutOptions.Fill;
				sv.VerticalOptions = LayoutOptions.FillAndExpand;
				sv.HorizontalOptions = LayoutOptions.FillAndExpand;

				sv.Content = _Parent.IGroup_GetParent() as View;
				sv.Padding = new Thickness(0, 0, FtvPlatformDepended.PlatformUI.ScrollBarWidth(), 0);

				// Buttons go inside the group for VideoEpg windows or right options mode;
				// otherwise they come back through the ref parameter for the caller to place.
				AddButtonsPanelToViewIfNeed(_Model, _Parent, ref buttonsLayoutOrNull, _Model.OwnerAppWindow.WindowClassID == MultiAppWindow.EWCID.VideoEpg || bRightOptionsMode);

				// The key handler is built after the buttons, so it receives the buttons panel
				// view.
				_MenuListKeyImp = new MenuListKeyImp(_Parent, !bRightOptionsMode, false, _ButtonsPanel.ButtonPanelView, _Model.IsLeftButtonToBack(), _Model.OwnerAppWindow);

				// A non-empty cancel caption from the model replaces the cancel button's text.
				var t = _Model.GetCancelCaption();
				if (!string.IsNullOrEmpty(t))
					SetButtonText(ELeftSideDialogButton.CANCEL_BUTTON, t);

				_MainLayout = sv;
			}

			// Keep-screen-on is keyed by this wrapper and cleared again in OnBeforeDestroy.
			if (_Model != null && _Model.IsNoSleep())
				DisplayState.SetKeepScreenOn(this, true);

			if (IsChannelList())
			{
				TryAddListToParentIfNeed();
				_MainLayout = _Parent.IGroup_GetChild(0) as View;
			}

			(_Parent.IGroup_GetParent() as View).SizeChanged += _Parent_SizeChanged;

			// The SizeChanged handler hooked just above covers the case where the parent has not
			// been laid out yet; if it already has height, completion is tried at once.
			if ((_Parent.IGroup_GetParent() as View).Height > 0)
				TryAfterRealAddView();

			
			return _MainLayout;
		}

		void TakeListViewValue()
		{
			if (_Model == null)
				return;

			// Because of the null guard, the list's SizeChanged is subscribed once per build;
			// CreateView clears _ListView so that a rebuild fetches it again.
			if (_ListView == null)
			{
				_ListView = _Model.GetViewObjectForListMode() as View;
				if(_ListView!=null)
					_ListView.SizeChanged += _ListView_SizeChanged;
			}

		}

		private void _Parent_SizeChanged(object sender, EventArgs e)
		{
			TryAfterRealAddView();
		}

		void SetMaxListViewHeightIfNeed()
		{
		}

		private bool bRightMode
		{
			// True only in right options mode while the left side currently shows a menu.
			get { return bRightOptionsMode && _Model.OwnerAppWindow.LeftSideManager.LeftSideMode != ELeftSideMode.None; }
		}

		//if no menu (right modes or search is active)
		private bool IsNeedFocusOnInit
		{
			get
			{
				return _Model.OwnerAppWindow.CurrentSearchPanel == null && !bRightMode;
			}
		}

		private bool _bAdded;
		private bool _bAfterRealAddViewComplited;
		private bool _bBeforeDestroy;

		/// <summary>
		/// Returns true only on the call that actually places the list. It returns false with no
		/// model, when the list is already placed, or when the model has no list view. Placing the
		/// list replaces all children of the group.
		/// </summary>
		private bool TryAddListToParentIfNeed()
		{
			if (_Model == null)
				return false;

			if (_bAdded)
				return false;

			TakeListViewValue();

			if (_ListView == null)         //for task menus
				return false;

			_bAdded = true;
			_ListView.VerticalOptions = LayoutOptions.FillAndExpand;
			_ListView.HorizontalOptions = LayoutOptions.FillAndExpand;

			SetMaxListViewHeightIfNeed();

			_Parent.ClearChilds();
			_Parent.AddStarChild(_ListView);

			return true;
		}

		private void _ListView_SizeChanged(object sender, EventArgs e)
		{
			// Completion waits until the list has a positive height.
			if(_ListView.Height>0)
				TryAfterRealAddView();
		}


		/// <summary>
		/// Example: while the parent width is 0 it returns, and a later SizeChanged retries. In
		/// list mode the list is placed first, and AfterRealAddView runs only once the list height
		/// is above 0. Exceptions are logged, not rethrown.
		/// </summary>
		public void TryAfterRealAddView()
		{
			if(_bAfterRealAddViewComplited)
				return;

			try
			{
				if ((_Parent.IGroup_GetParent() as View).Width <= 0)		//task manager special
					return;


				bool bIsListMode = BaseDlgPanel.IsListModeDialog(_Mode);

				if(bIsListMode)
				{
					TryAddListToParentIfNeed();
					if (_ListView != null && _ListView.Height > 0)
						AfterRealAddView(bIsListMode);
				}
				else
				{
					AfterRealAddView(bIsListMode);
				}
			}
			catch(Exception e)
			{
				UILog.Log("TryAfterRealAddView crash " + e.ToString());
            }
		}

		private void AfterRealAddView(bool isListMode)
		{
			// After OnBeforeDestroy, or once completed, this does nothing; the model's own flag
			// means AfterCreateLeftPanel runs once per model even across rebuilds.
			if (_bBeforeDestroy || _bAfterRealAddViewComplited)
				return;
			
			_bAfterRealAddViewComplited = true;

			try
			{
				if (!_Model.bAfterCreateLeftPanelCalled)
				{
					_Model.AfterCreateLeftPanel();
					_Model.bAfterCreateLeftPanelCalled = true;
				}


				// Android only: with a screen of 720 dip, a list 800 high exceeds 730, so its
				// HeightRequest is set to the parent's height.
				if (isListMode && Device.RuntimePlatform == Device.Android)		//!!it is hick fo crash if height is > display size;
				{
					var h = _ListView.Height;
					if (h > _Model.OwnerAppWindow.DisplayState.ScreenHeightDip + 10)
					{
						UILog.Log("Error! ListView too large " + ((int)h).ToString());
						_ListView.HeightRequest = (_Parent.IGroup_GetParent() as View).Height;
					}
				}

				// Focus is placed only when a remote control is present. List mode focuses the
				// main layout. Otherwise it focuses the remembered index if it is in range (index
				// 2 needs three children), then the first item, then the back button.
				if (InputTypeManager.bRcPressent)
				{
					if (isListMode)
					{
						if (IsNeedFocusOnInit)
							(_Model.OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoAsyncRequestFocus(_MainLayout);
					}
					else
					{
						if (_InitFocusedIndex >= 0 && _Parent.GetChildCount() > _InitFocusedIndex)
						{
							if (IsNeedFocusOnInit)
								(_Model.OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoAsyncRequestFocus(_Parent.IGroup_GetChild(_InitFocusedIndex) as View);
						}
						else
						{
							if (IsNeedFocusOnInit && !FindFocus())
							{
								//focus on last
								if (_Model.OwnerAppWindow.BackButton != null)
									_Model.OwnerAppWindow.BackButton.FocusToBackButton();
							}
						}

					}

				}
			}
			catch(Exception e)
			{
				UILog.Log("AfterAddView Crash! " + e.ToString());
           }
		}

		public bool FindFocus()
		{
			// Selects item 0 and returns true when the key handler has any items; otherwise
			// returns false.
			if (_MenuListKeyImp != null && _MenuListKeyImp.IBaseListKeyImpOwner_GetItemCount() > 0)
			{
				_MenuListKeyImp.IBaseListKeyImpOwner_SelectItem(0,  EEnsureVisibleMode.Normal);
				return true;
			}
			return false;
		}

		public bool IsChannelList()
		{
			return false;
		}


		public bool SendSimpleCommand(EUICSimpleCommands cmd)
		{
			// Ignored after OnBeforeDestroy. The model handles the command first; then
			// CycleFocusPrev jumps to the last item and CycleFocusNext to the first.
			if (_bBeforeDestroy || _Model == null)
				return false;

			if (_Model.SendSimpleCommand(cmd))
				return true;
			
			if (_MenuListKeyImp != null)
			{
				if(cmd== EUICSimpleCommands.CycleFocusPrev)
				{
					_MenuListKeyImp.GotoLastItem();
					return true;
				}
				else if (cmd == EUICSimpleCommands.CycleFocusNext)
				{
                    _MenuListKeyImp.IBaseListKeyImpOwner_SelectItem(0, EEnsureVisibleMode.Normal);
					return true;
				}

			}

			return false;
		}


		public bool OnDialogButton(ELeftSideDialogButton btn, bool isHardwareKey = false)
		{
			try
			{
				switch (btn)
				{
					case ELeftSideDialogButton.CANCEL_BUTTON:
						return _Model.OnCancel();
					case ELeftSideDialogButton.THIRD_BUTTON:
						return _Model.DoCustomButton();
					case ELeftSideDialogButton.SECOND_BUTTON:
						return _Model.DoSecondCustomButton();
					case ELeftSideDialogButton.OK_BUTTON:
						{
							// OK counts as handled only when DoSelfOK returns Ok; any exception
							// below is logged and yields false.
							if (_Model.DoSelfOK(isHardwareKey) == BaseDlgPanel.EResult.Ok)
							{
								return true;
							}
							return false;
						}

					default:
						return false;
				}
			}
			catch (Exception e)
			{
				UILog.Log("Error OnDialogButton Crash :" + e.ToString());
            }
			return false;
		}

		public void SetButtonVisible(ELeftSideDialogButton btn, bool visible)
		{
			_ButtonsPanel.SetButtonVisible(btn, visible);
		}

		public void SetButtonText(ELeftSideDialogButton btn, string text)
		{
			_ButtonsPanel.SetButtonText(btn, text);
		}

		public void OnUpdateOfParameter(DlgPanelInitParams imps)
		{
			// The params are kept for the next CreateView as well as forwarded to the current
			// model.
			_Params = imps;
			if (_Model != null)
				_Model.OnUpdateOfParameter(imps);
		}

		//before destroy with animation
		public void OnBeforeDestroy()
		{
			// Setting the flag first stops later AfterRealAddView, SendSimpleCommand and button
			// adding for this build.
			_bBeforeDestroy = true;
			(_Parent.IGroup_GetParent() as View).SizeChanged -= _Parent_SizeChanged;

			DisplayState.SetKeepScreenOn(this, false);
			 
			if (_Model != null)
				_Model.BeforeDestroy();
		}

		public void OnDestroy()
		{
			// Handles teardown without a preceding OnBeforeDestroy, so its work (BeforeDestroy on the
			// model among it) runs exactly once.
			if (!_bBeforeDestroy)
				OnBeforeDestroy();

			if (_MenuListKeyImp != null)
			{
				_MenuListKeyImp.OnDestroy();
			}

			_ButtonsPanel.OnDestroy();
		}

		public void ILeftMenuPageOwnerApi_SetFocus(int index)
		{
			// Skipped while search mode is visible; index addresses the group's children.
			if (_Parent != null && !_Model.OwnerAppWindow.AppWindowSearchManager.IsSearchModeVisible())
			{
				(_Model.OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoRequestFocus(_Parent.IGroup_GetChild(index) as View);
            }
		}

		public void ILeftMenuPageOwnerApi_UpdateAfterVisibleChange()
		{
			if (_Parent != null && _MenuListKeyImp != null)
			{
				_MenuListKeyImp.Update(_Parent, _ButtonsPanel.ButtonPanelView);
			}
		}

		public void ILeftMenuPageOwnerApi_AddButtonsTo(BaseDlgPanel context, IGroup panel)
		{
			View v = null;
			// With toOneList true the buttons go into the given panel, and the ref result is
			// discarded.
			AddButtonsPanelToViewIfNeed(context, panel, ref v, true);
		}

		//if no dialog with specific parent will be created
		public IntPtr GetParentWndForDialog()
		{
			return IntPtr.Zero;
		}

		private void AddButtonsPanelToViewIfNeed(BaseDlgPanel context, IGroup parent, ref View buttonsPanel, bool toOneList)
		{
			// Does nothing after OnBeforeDestroy or when the model needs no buttons. When
			// toOneList is false, a null parent is passed and the panel view is handed back
			// through the ref parameter.
			if (!_bBeforeDestroy && _ButtonsPanel != null && context.IsNeedButtons())
			{
				ButtonsPanel.AddButtonsPanelToView(toOneList ? parent : null, context, context.GetOKButtonCaptionOrNull(), context.GetCustomButtonCaptionOrNull(), context.GetSecondCustomButtonCaptionOrNull());
				if (!toOneList)
				{
					buttonsPanel = _ButtonsPanel.ButtonPanelView;
				}
			}

		}

		/// <summary>
		/// Values live in Application.Current.Properties, so keys are shared across all bundles.
		/// Each Get returns the default when the key is absent and otherwise casts the stored
		/// object, so a key must be read with the Get matching its Put.
		/// </summary>
		public class MyBundleForms:MyBundle
		{
			public MyBundleForms()
			{
			}

			public override void PutString(string name, string value)
			{ 
				Application.Current.Properties[name] = value;
			}

			public override string GetString(string name, string defValue)
			{
				object v = "";
				if (!Application.Current.Properties.TryGetValue(name, out v))
				{
					return defValue;
				}
				return (string)v;
			}

			public override void PutBoolean(string name, bool value)
			{
				Application.Current.Properties[name] = value;
			}

			public override bool GetBoolean(string name, bool defValue)
			{
				object v;
				if (!Application.Current.Properties.TryGetValue(name, out v))
				{
					return defValue;
				}
				return (bool)v;
			}

			public override void PutInt(string name, int value)
			{
				Application.Current.Properties[name] = value;
			}

			public override int GetInt(string name, int defValue)
			{
				object v;
				if (!Application.Current.Properties.TryGetValue(name, out v))
				{
					return defValue;
				}
				return (int)v;
			}
		}
	}
}
