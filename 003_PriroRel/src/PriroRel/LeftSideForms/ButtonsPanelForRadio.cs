/*
 * Lays out a centred horizontal row of radio navigation buttons inside an outer horizontal layout
 * whose height and margins follow the toolbar and safe-area sizes. The button set is created
 * lazily, on the first size change that finds the OSD's info button panel. From then on, every
 * size change passes the outer layout's width to it so the buttons can re-fit.
 */
using System;
using UIC.AppWindows;
using PriroRel.OSD;
using PriroRel.OSD.ChannelInfo;
using ProgSharedRes;
using UIC.OSD.ChannelInfo;
using UIC.OSD;
using CPC.PlatformDepended;
using NoPCL;
using UIC.Actions;
using UIC.Managers;
using UIC.Helpers;
using CPC;
using UIC.UIElementModels;
using PriroRel.FtvAppWindows.AppHeaderTopMenu;
using Xamarin.Forms;
using UIC;
using PriroRel.MyViews;
using PriroRel.FtvAppWindows;
using PriroRel.Code;
using PriroRel.PopupDialogs;

namespace PriroRel.LeftSideForms
{
	public class ButtonsPanelForRadio
	{
		/// <summary>
		/// Null until the first size change that finds an info button panel. It is built on the UI
		/// queue, so it may still be null just after that change.
		/// </summary>
		IndicatorsManager _IndicatorNavigationButtons;

		const bool bSmallButtons = false;
		public StackLayout ButtonsLayout = new StackLayout();
		public StackLayout RootLayout = new StackLayout();
		private AppWindow OwnerAppWindow;
		private bool _IsPlayback;

		private bool _bRadioButtonInPortrentMode;
		/// <summary>
		/// inBottom selects the bottom margin in MyUpdatePadding: the safe-area bottom padding when
		/// true, the normal border otherwise.
		/// </summary>
		public ButtonsPanelForRadio(AppWindow ownerWindow, bool isPlayback, bool inBottom)
		{
			OwnerAppWindow = ownerWindow;
			_IsPlayback = isPlayback;
			_bRadioButtonInPortrentMode = inBottom;

			RootLayout.Orientation = StackOrientation.Horizontal;



			RootLayout.HeightRequest = Dimentions.ToolBarButtonSize;

			ButtonsLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;

			ButtonsLayout.Orientation = StackOrientation.Horizontal;
			ButtonsLayout.Spacing = Dimentions.ToolBarButtonDiv;

			RootLayout.VerticalOptions = LayoutOptions.FillAndExpand;
			RootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			RootLayout.BackgroundColor = MyColors.DebugTransparent20;

			MyUpdatePadding();


			RootLayout.Children.Add(ButtonsLayout);



			RootLayout.SizeChanged += RootLayout_SizeChanged;
		}


		/// <summary>
		/// The height request includes the vertical margins, so the buttons keep their full size.
		/// For example, a 48 button size, an 8 border and a 20 safe-area bottom in bottom mode give
		/// 48 + 8 + 20 = 76.
		/// </summary>
		public void MyUpdatePadding()
		{
			RootLayout.Margin = new Thickness(0, Dimentions.LeftRightBorder, 0, _bRadioButtonInPortrentMode ? FTVDisplayState.MenuSafeAreaPadding.Bottom : Dimentions.LeftRightBorder);
			RootLayout.HeightRequest = Dimentions.ToolBarButtonSize + RootLayout.Margin.VerticalThickness;
		}

		private void RootLayout_SizeChanged(object sender, EventArgs e)
		{
			if (_IndicatorNavigationButtons == null)
			{
				// Without an info panel nothing is built, and a later size change retries.
				var info = ((OSDManagerForms)OwnerAppWindow.OSD).InfoButtonPanelOrNull;
				if (info != null)
				Sync.UIRunAsync(() =>
				{
					// A later size change queued before this ran finds the buttons made.
					if (_IndicatorNavigationButtons != null)
						return;
					// In split mode only previous/next buttons (playback) or the favourites button
					// (live) are shown. Otherwise all buttons are shown.
					_IndicatorNavigationButtons = new IndicatorsManager(ButtonsLayout, null, info.ChannelInfoModel, OwnerAppWindow, false, false, UICIndicatorsManager.IsNeedSplitMode(OwnerAppWindow) ?
								(_IsPlayback ? UICIndicatorsManager.EButtons.netxtAndPrev : UICIndicatorsManager.EButtons.favorites) :
								UICIndicatorsManager.EButtons.all
								);

					// The first resize is done here because the check below still sees null when
					// the creation was only queued.
					_IndicatorNavigationButtons.OnResize(RootLayout.Width, false);
				});
			}

			if (_IndicatorNavigationButtons != null)
			{
				_IndicatorNavigationButtons.OnResize(RootLayout.Width, false);
			}
		}


	}
}
