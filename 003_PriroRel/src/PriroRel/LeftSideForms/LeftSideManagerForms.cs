/*
 * Manages the left menu panel of an app window with Xamarin.Forms views. It swaps the current left
 * fragment for another and builds that fragment's view into a vertical grid group over the
 * window's left panel place. It also tears down the old fragment and the left caption model.
 * DoSetMenuPanel is the central path: CreateAndSetPanel and the hide-animation callback both go
 * through it, and it builds the view through CreateAndSetMenuPanelView. UpdateMenuPanelView
 * rebuilds the current fragment's view in place. The animations work on the Root2 view of the left
 * panel, and ApplySafeArea sets that panel's padding from the video panel mode.
 */
using System;
using UIC.AppWindows;
using UIC;
using UIC.Layouts;
using UIC.DialogPanels;
using Xamarin.Forms;
using UIC.Managers;
using PriroRel.FtvAppWindows;
using PriroRel.MainForm;
using PriroRel.UIElements;
using PriroRel.Code;
using UIC.UIElementModels;
using UIC.LeftSide;
using UIC.RightSide;
using System.Runtime.CompilerServices;
using UIC.Helpers;
using Xamarin.Forms.Internals;
using PriroRel.LeftSideForms.CaptionForms;


namespace PriroRel.LeftSideForms
{
	class LeftSideManagerForms: LeftSideManager
	{
		private AppWindowForms _FtvAppWindow;

		protected Grid			_CustomElementsPlaceStackLayout;
        /// <summary>
        /// Child 0 of this group is the menu view; a buttons panel shared by all left menus may
        /// follow it.
        /// </summary>
        protected MyGridGroupVert _LeftPanelMenuPlace;
        private View _MenuPanelView;
		public double Width{ get { return _CustomElementsPlaceStackLayout.Width; } }

		public LeftSideManagerForms(AppWindowForms a) : base(a)
		{
			_FtvAppWindow = a;
			_CustomElementsPlaceStackLayout = a.FtvPanelsLayout._LeftPanelMenuPlace;
            _LeftPanelMenuPlace = new MyGridGroupVert(_CustomElementsPlaceStackLayout);
            
        }

        public override void OnDestroy()
        {
			RaiseDestroyForLeftTopAndSearch();
			base.OnDestroy();
        }

		/// <summary>
		/// Returns false when no fragment is set; otherwise the fragment must be a
		/// LeftSideUiFragmentForms for the cast to succeed.
		/// </summary>
		public bool FindFocus()
		{
			if (_UiFragment == null)
				return false;

			if (((LeftSideUiFragmentForms)_UiFragment).FindFocus())
				return true;

			return false;
		}

		private View GetMenuPanel()
		{
			// Returns the first child, or null when the group is empty; callers use this as the
			// test for whether a menu view has been built.
			if (_LeftPanelMenuPlace.GetChildCount() <= 0)
				return null;

			return _LeftPanelMenuPlace.IGroup_GetChild(0) as View;
		}

		public override void UpdateMenuPanelView()
		{
			if (_UiFragment == null)
				return;

			// Nothing is rebuilt until a view exists; the same fragment object is torn down and
			// then asked for a fresh view.
			if (GetMenuPanel() == null)  //even not created
				return;

			if (_UiFragment != null)
			{
				_UiFragment.OnBeforeDestroy();
				_UiFragment.OnDestroy();
			}

			CreateAndSetMenuPanelView();

			// The caption model, when present, is given the current left size mode and video panel
			// mode after the rebuild.
			if(OwnerAppWindow.LeftMenuPanelCaptionModel!=null)
			{
				OwnerAppWindow.LeftMenuPanelCaptionModel.UpdateState2(_LeftSizeMode, OwnerAppWindow.IUIMainApi_VideoPanel_GetMode());
			}
		}

		private void CreateAndSetMenuPanelView()
		{
			var pl = _UiFragment as LeftSideUiFragmentForms;
			if (pl == null)
				return;

			View buttons = null;

			// In the channel-list branch the group is cleared before CreateView, because the
			// fragment is handed this group to fill itself.
			if (pl.IsChannelList())
			{
				OwnerAppWindow.PanelsLayout.StopLayoutCalculation();
				_LeftPanelMenuPlace.ClearChilds();
				_MenuPanelView = pl.CreateView(_InstanceState, _LeftPanelMenuPlace, ref buttons);
				_MenuPanelView.VerticalOptions = LayoutOptions.FillAndExpand;
				_MenuPanelView.HorizontalOptions = LayoutOptions.FillAndExpand;
				OwnerAppWindow.PanelsLayout.ResumeLayoutCalculation();
			}
			else
			{
				// Here the view is created first, and the group is cleared only if a view came
				// back, so a null result leaves the earlier children in place.
				_MenuPanelView = pl.CreateView(_InstanceState, _LeftPanelMenuPlace, ref buttons);

				if (_MenuPanelView != null)
				{
					OwnerAppWindow.PanelsLayout.StopLayoutCalculation();
					_MenuPanelView.VerticalOptions = LayoutOptions.FillAndExpand;
					_MenuPanelView.HorizontalOptions = LayoutOptions.FillAndExpand;
					_LeftPanelMenuPlace.ClearChilds();
					OwnerAppWindow.PanelsLayout.ResumeLayoutCalculation();

					// The view is added before AfterAddView, so the fragment's post-add step runs
					// with the view already in the group.
					_LeftPanelMenuPlace.AddStarChild(_MenuPanelView);

					if (_UiFragment != null)
					{
						_UiFragment.AfterAddView();
					}
				}
			}

			// The buttons are added after the menu view, so GetMenuPanel still finds the menu at
			// index 0.
			if (buttons != null)                 //buttons panel is shared for all left menues
				_LeftPanelMenuPlace.AddChild(buttons);

			// Saved state feeds a single build; later rebuilds through UpdateMenuPanelView start
			// without it.
			_InstanceState = null;

			SetMenuCaption(_UiFragment != null ? _UiFragment.GetCaption() : "");
		}


		/// <summary>
		/// The lock on this serializes swaps, including the one made from the hide-animation
		/// callback. The order is: the old fragment's container is destroyed and OnBeforeDestroy
		/// runs; the OSD is notified; the caption is dropped; the new fragment is built; the old
		/// one is destroyed last.
		/// </summary>
		protected override void DoSetMenuPanel(UicLeftSideUiFragment panel)
		{
			lock (this)
			{
				// True only when a menu appears or disappears: null to a fragment gives true,
				// while fragment A to fragment B gives false.
				bool bChangedMenuExistence = (_UiFragment != null) != (panel != null);
				View vMenuPanel = GetMenuPanel();

				var oldFragment = _UiFragment;


				// OnBeforeDestroy is only called here if a view was actually built; the old
				// fragment's OnDestroy later still runs in both cases.
				if (vMenuPanel != null && _UiFragment != null)       //if already created
				{
					(OwnerAppWindow as AppWindowForms).FocusManager.OnRemovedFocusedView(_CustomElementsPlaceStackLayout);

					_UiFragment.ContainerOnDestroy();
					_UiFragment.OnBeforeDestroy();
				}


				//if we really changed state of left (in/out), notify all
				if (bChangedMenuExistence)
				{
					if (OwnerAppWindow.OSD != null)
					{
						OwnerAppWindow.OSD.OnLeftMenuVisibleChanged(panel != null);
					}
				}

				// The caption model is destroyed whenever a fragment is replaced, and re-created
				// below only for VideoEpg and VideoArchive windows.
				if (_UiFragment != null)
				{
					RaiseDestroyForLeftTopAndSearch();
				}


				_UiFragment = panel;

				if (panel != null)
				{
					if (OwnerAppWindow.WindowClassID == MultiAppWindow.EWCID.VideoEpg || OwnerAppWindow.WindowClassID == MultiAppWindow.EWCID.VideoArchive)
					{
						var plm = (PanelsLayoutManagerForms)OwnerAppWindow.PanelsLayout;
						// With bNoProgTVUI set, an empty toolbar layout takes the place of the
						// left caption.
						if (CPC.Customization.GlobalUI.bNoProgTVUI)
						{
							OwnerAppWindow.LeftMenuPanelCaptionModel = new EmptyToolBarLayout(OwnerAppWindow);
						}
						else
						{
							var captionMode = ERightSideMode.VideoEpg;
							// The caption uses Tuner mode when the left side is in Tuner mode, and
							// VideoEpg mode otherwise.
							if(OwnerAppWindow.LeftSideManager.LeftSideMode == ELeftSideMode.Tuner)		//bug id 39967
							{
								captionMode = ERightSideMode.Tuner;
							}
							OwnerAppWindow.LeftMenuPanelCaptionModel = new LeftSideCaptionForms(plm.LeftTopCaptionLayout, OwnerAppWindow, false, false, captionMode).Layout;
						}
					}

					CreateAndSetMenuPanelView();
				}
				else
				{
					// With no panel, the stored view is dropped and the group's clear is passed to
					// UIRunSyncAndWait.
					_MenuPanelView = null;
					CPC.PlatformDepended.Sync.UIRunSyncAndWait(() =>
					{
						_LeftPanelMenuPlace.ClearChilds();
					});
				}

				// The old fragment is destroyed only after the new view is in place.
				if (oldFragment != null)
				{
					oldFragment.OnDestroy();              //dispose only old layout!
				}

				// The left panel is shown exactly when a fragment is set.
				var leftPanel = (((PanelsLayoutManagerForms)(OwnerAppWindow.PanelsLayout)))._LeftPanel;
				if (leftPanel != null)
					leftPanel.IsVisible = panel != null;       
			}
		}

		/// <summary>
		/// Nulling the model after OnDestroy makes a second call do nothing.
		/// </summary>
		private void RaiseDestroyForLeftTopAndSearch()
		{

			if (OwnerAppWindow.LeftMenuPanelCaptionModel != null)
			{
				OwnerAppWindow.LeftMenuPanelCaptionModel.OnDestroy();
				OwnerAppWindow.LeftMenuPanelCaptionModel = null;
			}
		}

		/// <summary>
		/// A new ViewContainer over Root2 is stored on the fragment so ContainerOnDestroy can
		/// destroy it later. When the hide finishes, the menu is cleared through
		/// DoSetMenuPanel(null) and the parent view restored; exceptions there are swallowed. A
		/// null imps means no effect.
		/// </summary>
		protected override void DoHideWithAnimation(DlgPanelInitParams imps)
		{
			var panel = (((PanelsLayoutManagerForms)(OwnerAppWindow.PanelsLayout)))._LeftPanel;

			((LeftSideUiFragmentForms)_UiFragment).ViewContainer = new ViewContainer(panel.Root2);
			AnimationManagerForms._m.Do(((LeftSideUiFragmentForms)_UiFragment).ViewContainer, GetAnimationDirection(), AnimationManager.EAction.Hide, imps != null ? imps.AnimationEffect : AnimationManager.EEffect.None, (object s, EventArgs a) =>
				{
					try
					{
						DoSetMenuPanel(null);
						AnimationManagerForms.RestoreParentViewAfterHide2(panel.Root2);
					}
					catch { }
				});
		}

		protected override void DoAnimationBeforeShow(bool fade)
		{
            var v = (((PanelsLayoutManagerForms)(OwnerAppWindow.PanelsLayout)))._LeftPanel.Root2;
            // A fade uses the SlowSafe effect; otherwise no effect is used.
            AnimationManagerForms._m.HideBeforeDo(OwnerAppWindow, v, GetAnimationDirection(), fade ? AnimationManager.EEffect.SlowSafe : AnimationManager.EEffect.None);
		}

		protected override void DoAnimationAfterShow(bool fade)
		{
            var panel = (((PanelsLayoutManagerForms)(OwnerAppWindow.PanelsLayout)))._LeftPanel;

			((LeftSideUiFragmentForms)_UiFragment).ViewContainer = new ViewContainer(panel.Root2);
            AnimationManagerForms._m.Do(((LeftSideUiFragmentForms)_UiFragment).ViewContainer, GetAnimationDirection(), AnimationManager.EAction.Show, fade ? AnimationManager.EEffect.SlowSafe : AnimationManager.EEffect.None, (object s, EventArgs a) =>
				{
					// The fragment may have been replaced or cleared by the time the animation
					// ends, hence the null check.
					if(_UiFragment!=null)
						_UiFragment.OnAfterShowAnimation();
				});
		}

		public override void AfterRefreshChannelList()
		{
		}

		/// <summary>
		/// ELeftSideMode.None clears the menu; any other mode builds a new fragment for it.
		/// </summary>
		protected override void CreateAndSetPanel(ELeftSideMode mode, DlgPanelInitParams imps)
		{
			DoSetMenuPanel(mode == ELeftSideMode.None ? null : new LeftSideUiFragmentForms(imps, mode, OwnerAppWindow));
		}

		/// <summary>
		/// Example: in Player or TimeShift mode with no left menu, the padding is set to 0 and the
		/// method returns. In Player mode with a menu, the code falls through to the safe-area
		/// padding. In RadioPlayer mode, the radio buttons panel's padding is updated and the left
		/// padding set to 0.
		/// </summary>
		public void ApplySafeArea()
		{
			var vm = OwnerAppWindow.IUIMainApi_VideoPanel_GetMode();
			if (vm == ERightSideMode.Player || vm == ERightSideMode.TimeShift)
			{
				if (this.LeftSideMode == ELeftSideMode.None)
				{
					_FtvAppWindow.FtvPanelsLayout._LeftPanel.Padding = new Thickness(0);
					return;
				}
			}

			if (vm == ERightSideMode.RadioPlayer)
			{
				if (_FtvAppWindow.FtvPanelsLayout._ButtonsPanelForRadio != null)
				{
					_FtvAppWindow.FtvPanelsLayout._ButtonsPanelForRadio.MyUpdatePadding();
				}
				_FtvAppWindow.FtvPanelsLayout._LeftPanel.Padding = new Thickness(0);
			}
			else
			{
				_FtvAppWindow.FtvPanelsLayout._LeftPanel.Padding = FTVDisplayState.MenuSafeAreaPadding;
			}
		}
	}
}
