/*
 * Builds the toolbar grid above EPG panels. The base class lays out a clock, a spacer, a
 * fixed-height placeholder and a stretching area for dragging the window. EpgPanelToolbar adds
 * search, the to-TV and menu buttons, and window buttons. Whenever the grid's size or the search
 * mode changes, it shares out the toolbar width among these items. Back presses first leave search
 * mode.
 */
using CPC.PlatformDepended;
using PriroRel.MyViews;
using PriroRel.UIElements;
using PriroRel.UIElements.TopButtonsH;
using PriroRel.UIElements.TopPanel;
using ProgSharedRes;
using SearchEpg;
using System.Collections.Generic;
using Xamarin.Forms;
using UIC;
using UIC.Actions;
using UIC.AppWindows;
using UIC.ChannelList.Search;
using UIC.UIElementModels.TopButtons;
using UIC.Layouts;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using CPC.Customization;

namespace PriroRel.UIEpg
{
	class EpgPanelToolbarBase
	{
		protected MyGridGroupHor _MyMainLayoutGroup;
		protected TopPanelClockView _TopPanelClockView;
		protected WindowButtonsHelper _WindowButtonsHelper;
		protected TopButtonsParams _ButtonBaseParams;
		protected AppWindow OwnerAppWindow;

		protected Xamarin.Forms.Grid _MainLayout = new DefaultFrameworkGrid("EpgPanelToolbarBase");

		public EpgPanelToolbarBase(AppWindow o)
		{
			OwnerAppWindow = o;
			_ButtonBaseParams = new TopButtonsParams(o);
			_MainLayout.BackgroundColor = MyColors.EpgPanelBackground;
			_MainLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

			_MainLayout.ColumnSpacing = Dimentions.ToolBarButtonDiv;

			_MainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			_MainLayout.VerticalOptions = LayoutOptions.Center;
			_MyMainLayoutGroup = new MyGridGroupHor(_MainLayout);
			_TopPanelClockView = new TopPanelClockView(_MyMainLayoutGroup, OwnerAppWindow);

			// spacer to remove dobble spacing
			NativeEntry s = new NativeEntry(OwnerAppWindow);
			s.WidthRequest = 0;
			s.Focusable = false;
			s.Margin = new Thickness(-_MainLayout.ColumnSpacing, s.Margin.Top, 0, s.Margin.Bottom);

            _MyMainLayoutGroup.AddChild(s);

            _MyMainLayoutGroup.AddChild(new LeftSideForms.CaptionForms.FakeTopButtonForFixHeight(_ButtonBaseParams));

            // empty space for drag wnd
            int nindex = _MyMainLayoutGroup.AddStarChild(new Grid() { HorizontalOptions = LayoutOptions.FillAndExpand });
            _MainLayout.GridAdd(new NativeTouchReceiverMoveWnd(this.OwnerAppWindow), nindex, 0);
		}

		public void OnDestroy()
		{
			// Locking on this instance keeps OnDestroy from running while OnTimer's UI callback is
			// using the clock.
			lock (this)
			{
				if (_TopPanelClockView != null)
					_TopPanelClockView.OnDestroy();
			}
		}

		public void OnTimer()
		{
			Sync.UIRunAsync(() =>
			{
				lock (this)
				{
					if (_TopPanelClockView != null)
						_TopPanelClockView.OnTimer();
				}
			});
		}
	}

	class EpgPanelToolbar : EpgPanelToolbarBase
	{
		EpgListPanel _EpgListPanel;

		SearchEpgPanelHelper _SearchEpgPanelHelper = new SearchEpgPanelHelper();

		List<ITopPanelItem> _TopButtons = new List<ITopPanelItem>();

		public EpgPanelToolbar(StackLayout place, EpgListPanel p, bool filterMode)
			: base(p.OwnerAppWindow)
		{
			_EpgListPanel = p;
			IGroup buttonsGroup = _MyMainLayoutGroup;

			_SearchEpgPanelHelper.Create(_TopButtons, buttonsGroup, _ButtonBaseParams, _EpgListPanel, filterMode);
			_SearchEpgPanelHelper.SearchTextPanel.SearchModeChanged += _SearchTextPanelModel_OnSearchModeChange;

			_TopButtons.Add(new TopButtonEpgPanelToTV(buttonsGroup, _ButtonBaseParams, _EpgListPanel));
			// The menu button takes the search text panel so it can act on the search UI.
			_TopButtons.Add(new TopButtonEpgPanelMenu(buttonsGroup, _ButtonBaseParams, _EpgListPanel, _SearchEpgPanelHelper.SearchTextPanel.Panel));

            _WindowButtonsHelper = new WindowButtonsHelper();
            _WindowButtonsHelper.Create(new List<ITopPanelItem>(), buttonsGroup, _ButtonBaseParams, 
                WindowButtonsHelper.EOwner.EpgPanel, false);

			if (CPC.Customization.Manager.Current.IsHide(BaseCustom.EHideFlags.TVGuide))
				_MainLayout.IsVisible = false;

			// Button widths are recomputed after the grid's size changes, since they depend on its
			// actual width.
			_MainLayout.SetDelayedSizeChangedIfNeed(() => UpdateVisibleOfButtons());
			place.Children.Add(_MainLayout);
		}

		/// <summary>
		/// Width budget: grid width minus padding, window-buttons divider width and one column
		/// spacing. For example, 600, 0 and 40 with spacing 8 leave 552. Top buttons, window
		/// buttons and the clock each update the budget by reference, and each one that reports
		/// true costs another spacing. The search text gets whatever remains.
		/// </summary>
		void UpdateVisibleOfButtons()
		{
			double shift = _MainLayout.ColumnSpacing;
			double w = _MainLayout.Width - _MainLayout.Padding.HorizontalThickness - _WindowButtonsHelper.CurrentHorizontalDivModelWidth;
			w = w - shift;
            List<ITopPanelItem> visibleButtons = new List<ITopPanelItem>();
            visibleButtons.AddRange(_TopButtons);
			_WindowButtonsHelper.AddTopPanelItems(visibleButtons);
            visibleButtons.Add(_TopPanelClockView);

			foreach (var b in visibleButtons)
				if (b.ITopPanelItem_UpdateWidthPull(ref w))
					w = w - shift;
            

			_SearchEpgPanelHelper.SearchTextPanel.Panel.SearchText.ApplyWidth(ref w);
		}

		/// <summary>
		/// Focus goes to the first top button that is visible and accepts it; the rest are not
		/// tried.
		/// </summary>
		public void RequestFocus()
		{
			foreach(ITopPanelItem p in _TopButtons)
            {
				if (p.ITopPanelItem_RequestFocusIfVisible())
					return;
            }
          		
		}

		public void EnableSearchMode()
		{
			_SearchEpgPanelHelper.SearchTextPanel.SwitchSearchModeView(SearchTextPanelController.ESearchMode.Single, MyKeycode.None);
		}

		/// <summary>
		/// Returns true when the press only ended search mode, so the caller should not handle it
		/// further.
		/// </summary>
		public bool OnBackPressed()
		{
			if (_SearchEpgPanelHelper.SearchTextPanel.IsSearchMode)
			{
				_SearchEpgPanelHelper.SearchTextPanel.SwitchSearchModeView(SearchTextPanelController.ESearchMode.Off, MyKeycode.None);
				return true;
			}
			return false;
		}


		/// <summary>
		/// Leaving search mode lets the EPG list restore itself. Then each top button re-checks its
		/// visibility for the current left and right modes, and widths are shared out again.
		/// </summary>
		void _SearchTextPanelModel_OnSearchModeChange(bool bIsSearchMode)
		{
			if (!bIsSearchMode)
			{
				// hide mode
				_EpgListPanel.AfterSearch();
			}

			ELeftSideMode lmode = _EpgListPanel.OwnerAppWindow.LeftSideManager.LeftSideMode;
			ERightSideMode rmode = _EpgListPanel.OwnerAppWindow.IUIMainApi_VideoPanel_GetMode();
			foreach (ITopPanelItem p in _TopButtons)
			{
				TopButtonBase b = p as TopButtonBase;
				if (b != null)
					b.OnUpdateVisible(lmode, rmode);
			}
			UpdateVisibleOfButtons();
		}
	}
}
