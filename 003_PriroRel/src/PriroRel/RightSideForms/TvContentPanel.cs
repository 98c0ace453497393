/*
 * Full-screen TV playback panel, with the top and bottom OSD bars overlaid in one grid cell above
 * a surface that takes mouse events. CreateView builds the layout and subscribes to keyboard,
 * playback-engine and size events, and OnBeforeDestroyView unsubscribes them. AfterCreatePanel
 * starts a 500 ms timer that hides the pointer once it has rested over the video for 4 seconds.
 * SendSimpleCommand opens the equalizer and shows or removes the remote-control number tooltip
 * with an alpha fade.
 */
using ChList;
using LibVLCSharp;
using PriroRel.Code;
using PriroRel.LeftSideForms.CaptionForms;
using PriroRel.MyViews;
using PriroRel.PopupDialogs;
using PriroRel.UIEpg;
using ProgSharedRes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using UIC;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.Managers;
using UIC.PlatformDepended;
using UIC.RightSide;
using Xamarin.Forms;

namespace PriroRel.RightSideForms
{
	class TvContentPanel : TvOrRadioBaseContentPanelWithOSDManager
	{		
		public TvContentPanel(AppWindow wnd) : base(wnd)
		{
		}

		public override View CreateView(MyBundle state)
		{	
			// One star row means every child shares cell 0,0. Later children draw above earlier
			// ones, so the OSD bars sit over the mouse surface.
			_RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });

			GridAdd(_RootLayout, _MiddlePanelFromMouseEvent, 0, 0);
			GridAdd(_RootLayout, _TopOsdPanel.Root2, 0, 0);

			_TopOsdPanel.Root2.VerticalOptions = LayoutOptions.Start;

			GridAdd(_RootLayout, _BottomOsdPanel.Root2, 0, 0);

			_BottomOsdPanel.Root2.VerticalOptions = LayoutOptions.End;
			
			DisplayState.SetKeepScreenOn(this, true);
			// When the virtual keyboard appears, the number tooltip is removed.
			UIC.PlatformDepended.API.VirtKeyboard.OnKeyboardVisible += VirtKeyboard_OnKeyboardVisible;


			_RootLayout.VerticalOptions = LayoutOptions.FillAndExpand;
			_RootLayout.SizeChanged += _RootLayout_SizeChanged;			

			CPC.Engines.Main.OnCreatePlaybackEngine += Main_OnCreatePlaybackEngine;

			return base.CreateView(state);
		}

		private void Main_OnCreatePlaybackEngine(bool ok, CPC.Engines.EPlaybackEngineType playbackEngineType)
		{
			// Only the streaming engine types show the "Chromecast" label; any other type removes
			// it. A second streaming call replaces the label.
			if (playbackEngineType == CPC.Engines.EPlaybackEngineType.PureStreaming || playbackEngineType == CPC.Engines.EPlaybackEngineType.TranscodingStreaming)
			{
				if (_ChromecastIDLabel != null)
					_RootLayout.Children.Remove(_ChromecastIDLabel);
				_ChromecastIDLabel = new MyViews.CaptionLabel()
				{
					Text = "Chromecast",
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand					
				};

				GridAdd(_RootLayout, _ChromecastIDLabel, 0, 0);
			}
			else
			{
				if (_ChromecastIDLabel != null)
				{
					_RootLayout.Children.Remove(_ChromecastIDLabel);

					_ChromecastIDLabel = null;
				}
			}
		}

		/// <summary>
		/// While _bInited is false, each size change attaches the video context menu for the
		/// current graph to the mouse surface.
		/// </summary>
		private void _RootLayout_SizeChanged(object sender, EventArgs e)
		{
			if (!_bInited)
			{				
				FtvPopupMenus.SetVideoContextMenu(_MiddlePanelFromMouseEvent, BaseEngine.GraphID.Current(), OwnerAppWindow);
			}
		}

		public override void AfterCreatePanel()
		{
			base.AfterCreatePanel();
			// The timer fires at once and then every 500 ms on a thread-pool thread. It starts
			// here, after the panel has a size, rather than in CreateView.
			_Timer = new Timer(OnTimer, this, 0, 500);
		}

		public override void OnBeforeDestroyView()
		{
			// The timer is disposed first, so no tick runs against a panel being torn down.
			if (_Timer != null) _Timer.Dispose();
			_Timer = null;

			CPC.Engines.Main.OnCreatePlaybackEngine -= Main_OnCreatePlaybackEngine;

			FtvPopupMenus.ResetVideoContextMenu(_MiddlePanelFromMouseEvent);
			UIC.PlatformDepended.API.VirtKeyboard.OnKeyboardVisible -= VirtKeyboard_OnKeyboardVisible;

			if (_RcNumberToolTipPanel != null && _RcNumberToolTipPanel.Container != null)
				lock (_RcNumberToolTipPanel.Container)
					_RcNumberToolTipPanel.Container.OnDestroy();

			base.OnBeforeDestroyView();
		}
		private void VirtKeyboard_OnKeyboardVisible(bool visible)
		{
			// The removal is posted to the UI thread. The fields are checked again there because
			// they can change before the posted action runs.
			if (visible && _RcNumberToolTipPanel != null)
			{
				CPC.PlatformDepended.Sync.UIRunAsync(() =>
				{
					if (_RcNumberToolTipPanel != null && _RootLayout != null)
					{
						SendSimpleCommand(EUICSimpleCommands.RemoveRcNumberToolTip);
					}
				});
			}
		}

		bool _RcNumberToolTipPanelEnabled = false;
		RcNumberToolTipPanel _RcNumberToolTipPanel = null;
		Timer _Timer = null;

		/// <summary>
		/// The pointer counts as moved if its position changed or any popup menu is open. A move
		/// stamps the time and shows the pointer. Otherwise the pointer is hidden if it is inside
		/// the panel and 4 seconds have passed. Example: the pointer stops at (100,50) at t=0. The
		/// ticks at 0.5 to 3.5 s leave it shown, and the first tick at or after 4 s hides it.
		/// </summary>
		private void OnTimer(object state)
		{
			double[] PointMouse = OwnerAppWindow.PlatformDependedMouseApi.GetMousePosition(_MiddlePanelFromMouseEvent);
			Xamarin.Forms.Point PositionMouse = new Xamarin.Forms.Point(PointMouse[0], PointMouse[1]);

			if (PositionMouse != _LastMousePoint || PopupDialogsManager.IsAnyPopupMenu(null))
			{
				_LastTimeMouseChangePosition = DateTime.UtcNow;
				_LastMousePoint = PositionMouse;

				OwnerAppWindow.MouseManager.Show();
			}
			else
			{
				if(PositionMouse.X >= 0 && PositionMouse.Y >= 0 && PositionMouse.X < _MiddlePanelFromMouseEvent.Width && PositionMouse.Y < _MiddlePanelFromMouseEvent.Height)
				{
					if (_LastTimeMouseChangePosition != DateTime.MinValue && DateTime.UtcNow - _LastTimeMouseChangePosition >= TimeSpan.FromSeconds(4))
					{
						OwnerAppWindow.MouseManager.Hide();
					}
				}
			}
		}

		bool _bInited = false;
		/// <summary>
		/// MinValue means no move has been seen yet, so the pointer is never hidden until the first
		/// move is recorded.
		/// </summary>
		DateTime _LastTimeMouseChangePosition = DateTime.MinValue;

		/// <summary>
		/// Starting at (-1,-1) makes the first real reading count as a move.
		/// </summary>
		Xamarin.Forms.Point _LastMousePoint = new Xamarin.Forms.Point(-1, -1);

		/// <summary>
		/// The channel context menu switches to the EPG left side with the TV-plus-EPG right side.
		/// </summary>
		protected override void DoMenuWhenChannelContextMenu(MenuEventParams menuEventParams)
		{
			OwnerAppWindow.IUIMainApi_SwitchMode(ELeftSideMode.Epg, ERightSideMode.TvPanelWithEpg, new UIC.DialogPanels.DlgPanelInitParams());
		}
		
		Label _ChromecastIDLabel = null;

		public override bool SendSimpleCommand(EUICSimpleCommands cmd)
		{
			switch (cmd)
			{
				case EUICSimpleCommands.ShowEqualizerPanel:
					if (OwnerAppWindow.OSD != null)
						OwnerAppWindow.OSD.ShowEqualizarPanel();
					return true;

				case EUICSimpleCommands.ShowRcNumberToolTip:
				{
					// Acts only when the tooltip is not already enabled. Any earlier panel has its
					// container destroyed and its last view removed before a new one is added
					// spanning three rows and faded in.
					if (!_RcNumberToolTipPanelEnabled)
					{
						_RcNumberToolTipPanelEnabled = true;
						
						if (_RcNumberToolTipPanel != null)
						{
							var lastView = _RcNumberToolTipPanel.PopLastView();
							if (_RcNumberToolTipPanel.Container != null)
								lock (_RcNumberToolTipPanel.Container)
									_RcNumberToolTipPanel.Container.OnDestroy();
							if (lastView != null)
								_RootLayout.Children.Remove(lastView);
						}

						_RcNumberToolTipPanel = new RcNumberToolTipPanel();
						var view = _RcNumberToolTipPanel.Create();
						GridAdd(_RootLayout, view, 0, 0);
						Grid.SetRowSpan(view, 3);
						_RcNumberToolTipPanel.Container = new ViewContainer(view);
						AnimationManagerForms._m.Do(_RcNumberToolTipPanel.Container, AnimationManager.EDirection.Horizontial, AnimationManager.EAction.Show, AnimationManager.EEffect.Alpha);
					}
					return true;
				}
				case EUICSimpleCommands.RemoveRcNumberToolTip:
				{
					// Acts only when a panel exists and is enabled. The popped view fades out and
					// leaves the grid only when the hide animation completes. True is returned
					// even when nothing was done.
					if (_RcNumberToolTipPanel != null && _RcNumberToolTipPanelEnabled)
						{
						_RcNumberToolTipPanelEnabled = false;

							if (_RcNumberToolTipPanel.Container != null)
								lock (_RcNumberToolTipPanel.Container)
									_RcNumberToolTipPanel.Container.OnDestroy();

							var prev = _RcNumberToolTipPanel.PopLastView();
							if (prev != null)
							{
								_RcNumberToolTipPanel.Container = new ViewContainer(prev);									
								AnimationManagerForms._m.Do(_RcNumberToolTipPanel.Container, AnimationManager.EDirection.Horizontial, AnimationManager.EAction.Hide, AnimationManager.EEffect.Alpha, delegate (object sender, EventArgs ev)
								{
									_RootLayout.Children.Remove(prev);
								});
							}
						}
					return true;
				}
			}

			// Other commands return false, so the caller can handle them.
			return false;
		}


		/// <summary>
		/// True selects the Top gradient background and false selects TopFilled. The change is
		/// posted to the UI thread.
		/// </summary>
		public override void OSDManagerOwner_SetTopTranserency(bool tr)
		{
			CPC.PlatformDepended.Sync.UIRunAsync(() => 
			{
				_TopOsdPanel.SetBackgroundType(tr ? MyViews.NativeGradientBackground.EBackgroundType.Top : MyViews.NativeGradientBackground.EBackgroundType.TopFilled);
			});
		}

		/// <summary>
		/// Applies the same true/false mapping to the bottom bar.
		/// </summary>
		public override void OSDManagerOwner_SetBottomTranserency(bool tr)
		{
			CPC.PlatformDepended.Sync.UIRunAsync(() =>
			{
				_BottomOsdPanel.SetBackgroundType(tr ? MyViews.NativeGradientBackground.EBackgroundType.Top : MyViews.NativeGradientBackground.EBackgroundType.TopFilled);
			});
		}
	}
}
