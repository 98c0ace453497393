/*
 * Builds the root grid of an app window. The grid holds a full-height gradient background, an
 * optional app-header row, and a left panel stacking a divider, a caption area and a menu place.
 * Screen resizes, rotation, menu child changes and drag-resizing are fed through UpdatePanelSizes
 * into LeftSideAndOsdLayoutManager with the current mode, and then into the video panel layout.
 * Relayout is skipped while bSkipLayoutChanges is set. The grid also hosts popup dialogs over all
 * of its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriroRel.FtvAppWindows;
using PriroRel.MyViews;
using PriroRel.PopupDialogs;
using PriroRel.RightSideForms;
using UIC.AppWindows;
using UIC.MultiChannel;
using UIC.OSD;
using UIC.OSD.ChannelInfo;
using UIC.TopMenu;
using UIC.UIElementModels;
using PriroRel.LeftSideForms;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using Xamarin.Forms;
using PriroRel.OSD;
using NoPCL;
using PriroRel.MyViews.Helpers;
using PriroRel.Code;
using CPC.Customization;
using UIC;
using UIC.Helpers;
using ProgSharedRes;
using CPC.Engines.ProgEngine;
using UIC.Managers;
using CPC;
using CPC.PlatformDepended;


namespace PriroRel.MainForm
{
	public class PanelsLayoutManagerForms : PanelsLayoutManager
	{
		private Grid _RootLayout = new DefaultFrameworkGrid("RootLayout");
		private NativeGradientBackground _BackgroundView = new NativeGradientBackground();
		private StackLayout _EpgDivFrame = new StackLayout();
		internal StackLayout _ResizeDivFrame = new StackLayout();
		private StackLayout _LeftTopCaptionLayout = new DefaultFrameworkStackLayout("leftCaption");
		internal GradientStackLayout2 _LeftPanel = new GradientStackLayout2(true, true);
		public Grid _LeftPanelMenuPlace = new DefaultFrameworkGrid("LeftPanelMenuPlace");
		internal GradientStackLayout2 _OsdParentPanel = new GradientStackLayout2(true, true);

		public PanelsLayoutManagerForms(AppWindow wnd)
		: base(wnd)
		{
			// The window is given this manager right away, before the layout below is built.
			_LeftSideAndOsdLayoutManager = new LeftSideAndOsdLayoutManager(this);
			wnd.PanelsLayout = this;


			if(UicTopMainMenu.IsGoodOS4AppHeader)
			{
				// The Auto row holds the app header and the Star row holds the left menu and OSD,
				// which is why their row index becomes 1.
				_RootLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				_RootLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                _RootLayout.RowSpacing = 0;

				RootLayoutLeftMenuAndOsdIndex = 1;
            }

			FrameworkConverter.GridAdd(_RootLayout, _BackgroundView, 0, 0);

			if (_RootLayout.RowDefinitions.Count > 0)
			{
				// The background spans every row so it also sits behind the header. Without
				// explicit rows the grid has a single implicit row and no span is needed.
				Grid.SetRowSpan(_BackgroundView, _RootLayout.RowDefinitions.Count);
			}

			_LeftPanelMenuPlace.BackgroundColor = MyColors.Transparent;


            VideoPanelsLayout = new VideoPanelsLayoutManagerWithLowChild(this);

			UpdateAppMenuHeader();
			if (CPC.Customization.GlobalCPC.CpcPlatform == ECpcPlatform.Android)
			{
				// Only Android listens for touch input appearing, since touch can make the app
				// header possible.
				InputTypeManager.TouchPresentChanged += OnTouchPresentChanged;
			}

			MainRootLayout.SizeChanged += OnMainLayoutSized;

			_LeftPanel.Padding = new Thickness(FTVDisplayState.SafeAreaPadding.Left, FTVDisplayState.SafeAreaPadding.Top, 0, FTVDisplayState.SafeAreaPadding.Bottom);

      _EpgDivFrame.HeightRequest = 1;
      _EpgDivFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
      _EpgDivFrame.BackgroundColor = MyColors.portret_epg_div_color;
      _LeftPanel.Add(_EpgDivFrame);

      _LeftTopCaptionLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

      _LeftTopCaptionLayout.VerticalOptions = LayoutOptions.Fill;
			_LeftPanel.Add(_LeftTopCaptionLayout);

			_LeftPanelMenuPlace.HorizontalOptions = LayoutOptions.FillAndExpand;
			_LeftPanelMenuPlace.VerticalOptions = LayoutOptions.FillAndExpand;

			_LeftPanel.Add(_LeftPanelMenuPlace);

			_LeftPanelMenuPlace.ChildAdded += _LeftPanelMenuPlace_ChildAdded;
			// Removal uses the same handler, so the panels are resized whether the menu place
			// gains or loses a child.
			_LeftPanelMenuPlace.ChildRemoved += _LeftPanelMenuPlace_ChildAdded;
			
			_OsdParentPanel.Root2.SizeChanged += _LeftSideAndOsdLayoutManager._OsdParentPanel_SizeChanged;

			_ResizeDivFrame.BackgroundColor = MyColors.SecondColor;
			_ResizeDivFrame.IsVisible = false;
                
			Options.OnShowAppMenuHeaderChanged += UpdateAppMenuHeader;
		}


		void OnTouchPresentChanged()
		{
			// Acts only while no header exists: a touch change can add a header here but never
			// remove one.
			if (TopMenu != null)
				return;

			Sync.UIRunAsync(() =>
			{
				UpdateAppMenuHeader();

				if (TopMenu != null)
					TopMenu.RefreshMainMenu();
			});
		}


		/// <summary>
		/// Row of the root grid used for the left menu and OSD. It is 0 without header rows and 1
		/// once the header row exists.
		/// </summary>
		internal int RootLayoutLeftMenuAndOsdIndex = 0;
		public void UpdateAppMenuHeader()
		{
			bool appHeaderPossible = UicTopMainMenu.IsAppHeaderPossible(OwnerAppWindow);
			// Nothing changes when a header already exists exactly when one is possible. So
			// TopMenu is non-null just while a header is shown.
			if (appHeaderPossible == (TopMenu != null))
				return;

			if (appHeaderPossible)
			{
				TopMenu = new TopMenuAppHeader(this);
            }
			else
			{
                TopMenu.OnDisableAppHeader(this);    
				TopMenu = null;
			}
		}

		internal TopMenuAppHeader TopMenu;
		public VideoPanelsLayoutManagerBase VideoPanelsLayout;

		//================================
		internal Grid RootLayout
		{
			get
			{
				return _RootLayout;
			}
		}
		internal View MainRootLayout
		{
			get { return _RootLayout; }
		}
		internal StackLayout LeftTopCaptionLayout
		{
			get { return _LeftTopCaptionLayout; }
		}

		internal void SetBackgroundType(NativeGradientBackground.EBackgroundType type, bool force)
		{
			_BackgroundView.SetBackgroundType(type, force);
		}




		public override bool IsMouseInMenuPanel()
		{
			if (!_LeftPanel.IsVisible)
				return false;

			var xyz    = OwnerAppWindow.PlatformDependedMouseApi.GetMousePosition(_LeftPanel.Root2);

				// Both coordinates are tested, as the panel stands under the OSD in portrait.
				return xyz[0] >= 0 && xyz[0] < _LeftPanel.Width && xyz[1] >= 0 && xyz[1] < _LeftPanel.Height;
		}

		public override void OnMainScreenResize()
		{
			base.OnMainScreenResize();
		}

		public ButtonsPanelForRadio _ButtonsPanelForRadio;

		public double GetLeftPanelMenuPlaceHeight()
		{
			// The menu place gets what is left of the panel after the visible divider and the
			// caption. For example, 800 − 1 − 60 = 739. The result is −1 before the panel has been
			// laid out.
			if (_LeftPanel.Height > 0)
				return _LeftPanel.Height - (_EpgDivFrame.IsVisible ? _EpgDivFrame.Height : 0) - _LeftTopCaptionLayout.Height;

			return -1;
		}

		internal LeftSideAndOsdLayoutManager _LeftSideAndOsdLayoutManager;

		UICRect _LastVideoPanelRect;

		public override void BeforeResizingEvents(double width, double height)
		{
			// The display state is updated first so that the panel and video layout below work
			// with the new size.
			OwnerAppWindow.DisplayState.UpdateScreenSize(width, height);

			_LastVideoPanelRect = new UICRect(0, 0, width, height);
			ProgTVMultiChannelManager._m.OnResizeMainLayout();
			UpdatePanelSizes(true, false);
			VideoPanelsLayout.ResizeVideoPanels();
		}

		Size RootSize { get { return (OwnerAppWindow as AppWindowForms).AppWindowContentPage.Bounds.Size; } }
		void OnMainLayoutSized(object sender, EventArgs e)
		{
			UpdatePanelSizes(true, false);
			VideoPanelsLayout.ResizeVideoPanels();
			PopupDialogsManager.OnDisplaySizeOrRotate();

			var r = RootSize;
			OwnerAppWindow.AppWindowHeaderApi.OnAppWindowSize(r.Width, r.Height);

			// The engine is told the size in physical pixels, converted from the DIP size of the
			// page.
			EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_SetDisplaySize(UIC.DisplayState.DipToPixels(r.Width), UIC.DisplayState.DipToPixels(r.Height));
			ScaleIfWindowTooSmall(r.Width, r.Height);
		}

		public override void AfterRotate(double width, double height)
		{
			var r = RootSize;
			// The screen size is updated at once, but the base rotation, forced layout and OSD
			// notice run later on the UI queue.
			OwnerAppWindow.DisplayState.UpdateScreenSize(width, height);
			Sync.UIRunAsync(() =>
			{
				base.AfterRotate(width, height);
				FrameworkConverter.ForceLayout(RootLayout);

				if (OwnerAppWindow.OSD != null)
				{
					OwnerAppWindow.OSD.OnRotate();
				}
			});
		}

		void _LeftPanelMenuPlace_ChildAdded(object sender, ElementEventArgs e)
		{
			// Child changes made while layout changes are suppressed do not trigger relayout.
			if (bSkipLayoutChanges)
				return;


			UpdatePanelSizes(true, false);
		}

		protected override void UpdatePanelSizes(bool force, bool inResizeTime)
		{
			if (bSkipLayoutChanges)
				return;

			_LeftSideAndOsdLayoutManager.UpdatePanelSizes(_PlmMode, force, inResizeTime);
		}

		protected override void SetPlmMode2(EPLMMode mode)
		{
			// The divider is re-evaluated only on a real mode change.
			if (_PlmMode == mode)
				return;

			_PlmMode = mode;
			UpdateDivState2(_OsdParentPanel.Root2);
		}

		internal void UpdateDivState2(View osdPanel)
		{
			if (_EpgDivFrame == null)
				return;

			// The divider is shown only when the OSD panel is visible and taller than 1. Its
			// colour depends on the mode: coloured in Triple and ThreeParts, and in portrait
			// Portret2 transparent for no OSD or subtitles only. In Portret2 with no OSD object,
			// visibility is left as it was.
			if (osdPanel.IsVisible && osdPanel.Height > 1)
			{
				if (_PlmMode == EPLMMode.Triple || _PlmMode == EPLMMode.ThreeParts)
				{
					_EpgDivFrame.BackgroundColor = MyColors.portret_epg_div_color;
					_EpgDivFrame.IsVisible = true;
				}
				else if (_PlmMode == EPLMMode.Portret2 && OwnerAppWindow.DisplayState.IsPortrait)
				{
					if (OwnerAppWindow.OSD != null)
					{
						_EpgDivFrame.BackgroundColor = OwnerAppWindow.OSD.IsNoneOrSubtitles
							? MyColors.Transparent
							: MyColors.portret_epg_div_color;

						_EpgDivFrame.IsVisible = true;
					}
				}
				else
				{
					_EpgDivFrame.IsVisible = false;
				}

			}
			else
			{
				_EpgDivFrame.IsVisible = false;
			}
		}

		internal GradientStackLayout2 _RightDescriptionLayout;
		/// <summary>
		/// The description frame is created on the first non-null view and removed on null. Passing
		/// null when no frame exists does nothing.
		/// </summary>
		public void SetRightDescriptionView(Layout view)
		{

			if (_RightDescriptionLayout == null)
			{
				if (view == null)
					return;

				_RightDescriptionLayout = new GradientStackLayout2(true, true);
				_RightDescriptionLayout.SetBackgroundType(NativeGradientBackground.EBackgroundType.LeftPanelOnlyLeft, true);
                double b = Dimentions.LeftRightBorder;
				// The top margin reuses the last toolbar height so the frame starts below the
				// toolbar.
				_RightDescriptionLayout.Margin = new Thickness(b, UIC.Layouts.ExpandedButtonPanelForLeftCaptionMenu.g_LastToolbarHeight, b, 0);

				_LeftSideAndOsdLayoutManager.AddRightChListDescriptionFrame(_RightDescriptionLayout.Root2);
			}
			else
			{
				if (view == null)
				{
					_LeftSideAndOsdLayoutManager.RemoveRightChListDescriptionFrame(_RightDescriptionLayout.Root2);
					_RightDescriptionLayout = null;
					return;
				}
			}

			_RightDescriptionLayout.Content = view;
		}

		public override void OnBeginResize(bool fromTouch)
		{
			_bIsResizeMode = true;

			// While dragging, landscape shows the resize divider and portrait shows the EPG
			// divider as the drag line.
			if (!OwnerAppWindow.DisplayState.IsPortrait)
			{
				_ResizeDivFrame.IsVisible = true;
			}
			else
			{
				_EpgDivFrame.IsVisible = true;
			}

			if (OwnerAppWindow.LeftMenuPanelCaptionModel != null)
				OwnerAppWindow.LeftMenuPanelCaptionModel.OnResizeBegin(fromTouch);

			base.OnBeginResize(fromTouch);
		}

		public override void OnEndResize()
		{
			// The base runs first here, and the divider is then recomputed to undo the one forced
			// visible in OnBeginResize.
			base.OnEndResize();
			_ResizeDivFrame.IsVisible = false;
			_bIsResizeMode = false;
			UpdatePanelSizes(true, false);
			UpdateDivState2(_OsdParentPanel.Root2);
			if (OwnerAppWindow.LeftMenuPanelCaptionModel != null)
				OwnerAppWindow.LeftMenuPanelCaptionModel.OnResizeEnd();
		}

		public void SetMainVideoPanelColor(Color c)
		{
			VideoPanelsLayout.SetMainVideoPanelColor(c);
		}

		public void ScaleIfWindowTooSmall(double width, double height)
		{
		}

		public void OnRadioOnTopMinHeightChange(double h)
		{
			_LeftSideAndOsdLayoutManager.OnRadioOnTopMinHeightChange(h);
		}


		internal void AddPopupDialog(PopupBaseDialog p)
		{
			FrameworkConverter.GridAdd(_RootLayout, p, 0, 0);
			// The dialog spans at least one row and covers the header row too. Being appended
			// last, it draws above the earlier grid children.
			Grid.SetRowSpan(p, Math.Max(1, _RootLayout.RowDefinitions.Count));
		}
		internal void RemovePopupDialog(PopupBaseDialog p)
		{
			_RootLayout.Children.Remove(p);
		}
	}
}
