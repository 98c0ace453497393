/*
 * Builds the radio playback screen as a three-row grid: the top OSD panel, an equalizer view in
 * the middle and the channel-info bottom panel. Portrait and landscape get different row sizing
 * and insets. In portrait, each size change of the three parts recomputes a minimum height and
 * hands it to the panels layout manager. Key presses on the bottom panel turn up/down into page
 * actions with sounds, and simple commands are routed to the equalizer or the timeshift toggle.
 * The base CreateView runs last so that it can register the filled panels with the OSD manager and
 * return the root grid.
 */
using CPC.Customization;
using UIC;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.MenuModels;
using UIC.PlatformDepended.API;
using UIC.UIElementModels;
using Xamarin.Forms;
using static PriroRel.OSD.ChannelInfoTimeShiftModel;
using PriroRel.MainForm;
using PriroRel.MyViews;
using PriroRel.RightSideForms.Equalizer;
using CPC.Engines.Settings;
using CPC.Engines;
using CPC.PlatformDepended;
using Tools;
using System;

namespace PriroRel.RightSideForms
{
    /// <summary>
    /// Radio variant of the shared TV/radio panel; it fills the base class's root grid and OSD
    /// panels before delegating to the base CreateView.
    /// </summary>
    class RadioContentPanel : TvOrRadioBaseContentPanelWithOSDManager
    {
        /// <summary>
        /// Equalizer view placed in the middle row; its height also counts toward the portrait
        /// minimum height.
        /// </summary>
        Xamarin.Forms.View _EqualizerLayout;

        public RadioContentPanel(AppWindow wnd) : base(wnd)
        {
        }

        public override View CreateView(MyBundle state)
        {
            // Orientation is read once here, so the layout built below matches the orientation at
            // creation time, while TopRadioMode_SizeChanged checks it again on each event.
            bool isPortrait = OwnerAppWindow.DisplayState.IsPortrait;

            // Init layout
            if (GlobalCPC.CpcPlatform == ECpcPlatform.eAndroidStb)
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = Dimentions.LeftRightBorder + Dimentions.ToolBarButtonSize });
            else
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });   // Top

            // In portrait the middle row sizes to the equalizer so the whole panel can be
            // measured; in landscape it takes the remaining space.
            if (isPortrait)
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });    // middle
            else
                _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });   // middle


            // Rows are added in the order top, middle, bottom, so the middle row is always index 1
            // and the bottom row is the last index.
            _RootLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });   // Bottom

            _TopOsdPanel.HorizontalOptions = LayoutOptions.FillAndExpand;
            _TopOsdPanel.VerticalOptions = LayoutOptions.Fill;
            FrameworkConverter.GridAdd(_RootLayout, _TopOsdPanel.Root2, 0, 0);
            
            _BottomOsdPanel.VerticalOptions = LayoutOptions.Fill;
            // The bottom panel, with the channel's information, takes the focus and the radio's keys.
            new MyViews.Helpers.FormsMyControlHelper(_BottomOsdPanel, _BottomOsdPanel.BackgroundColor) { IsPressEffect = false }
                .MyKeyPress += (object sender, UICKeyEventArgs args, ref bool handled) => handled = RadioPanel_KeyPress(sender, args);
            // Row index is Count - 1, which is 2 once the three rows above are in place.
            FrameworkConverter.GridAdd(_RootLayout, _BottomOsdPanel.Root2, 0, _RootLayout.RowDefinitions.Count - 1);

            if (!isPortrait)
            {
                // Landscape-only insets: a left margin on the whole grid and side padding on the
                // top panel.
                _RootLayout.Margin = new Thickness(Dimentions.ButtonsDiv, 0, 0, 0);
                _TopOsdPanel.Padding = new Thickness(Dimentions.LeftRightBorder, 0, Dimentions.LeftRightBorder, 0);
            }


            // Assigned to the base class field, which AfterCreatePanel, OnBackPressed and
            // OnBeforeDestroyView check for null.
            _EqualizerPanel = new EqualizerPanel(OwnerAppWindow);

            if (isPortrait)
            {
                // Portrait only: every height change of the top, bottom or equalizer view re-sums
                // the three heights.
                _TopOsdPanel.Root2.SizeChanged += TopRadioMode_SizeChanged;
                _BottomOsdPanel.Root2.SizeChanged += TopRadioMode_SizeChanged;
            }
            // The equalizer view is built around the middle touch view created in the base
            // constructor.
            _EqualizerLayout = _EqualizerPanel.CreateView4(_MiddlePanelFromMouseEvent);
            if (isPortrait)
            {
                _EqualizerLayout.VerticalOptions = LayoutOptions.Fill;
                _EqualizerLayout.SizeChanged += TopRadioMode_SizeChanged;
                _RootLayout.VerticalOptions = LayoutOptions.Fill;
            }
            else
            {
                _EqualizerLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                _RootLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            }


            FrameworkConverter.GridAdd(_RootLayout, _EqualizerLayout, 0, 1);   // Middle


            // The screen is kept on only when the engine stops in background and background
            // playback is not possible; the base OnBeforeDestroyView switches it off again.
            DisplayState.SetKeepScreenOn(this, CpcEnginesOptions.bStopEngineInBackground && !CpcEnginesOptions.IsPlaybackInBackGroundIsPossible);
            // Must come last: the base method sets the grid's horizontal options, passes the OSD
            // panels to the OSD manager and returns the root grid.
            return base.CreateView(state);
        }

        /// <summary>
        /// Reports the sum of the equalizer, top and bottom heights as the minimum height; for
        /// example 200 + 40 + 60 gives 300.
        /// </summary>
        private void TopRadioMode_SizeChanged(object sender, System.EventArgs e)
        {
            if (!OwnerAppWindow.DisplayState.IsPortrait)
                return;
            var hTop = _TopOsdPanel.Height;
            var hBottom = _BottomOsdPanel.Height;
            // Xamarin.Forms reports a height of -1 before the first layout, so nothing is sent
            // until both panels have been measured.
            if ((hTop < 0) || (hBottom < 0))
                return;
            ((PanelsLayoutManagerForms)OwnerAppWindow.PanelsLayout).OnRadioOnTopMinHeightChange(_EqualizerLayout.Height + hBottom + hTop);
        }

        /// <summary>
        /// Up, down and center return true on both press and release so they are consumed; only the
        /// press plays a sound and runs the action, and any other key returns false.
        /// </summary>
        bool RadioPanel_KeyPress(object sender, UICKeyEventArgs args)
        {
            switch (args.UpdatedKey )
            {
                case MyKeycode.eNavUp:
                    if (args.bIsDown)
                    {
                        UiSounds.PlayUp();
                        ActionsManager._m.Execute(EAction.ePageUp);
                    }
                    return true;
                case MyKeycode.eNavDown:
                    if (args.bIsDown)
                    {
                        UiSounds.PlayDown();
                        ActionsManager._m.Execute(EAction.ePageDown);
                    }
                    return true;
                // Center only plays a click and runs no action, but it is still swallowed.
                case MyKeycode.eNavCenter:
                    if (args.bIsDown)
                    {
                        UiSounds.PlayClick();
                    }
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Equalizer commands report true even when no equalizer exists; returning false lets the
        /// caller treat the command as not handled.
        /// </summary>
        public override bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            switch (cmd)
            {
                case EUICSimpleCommands.eEqualizerIsActive:
                    if (_EqualizerPanel != null)
                        _EqualizerPanel.ShowEqualizer(true);
                    return true;
                case EUICSimpleCommands.eApplyAudioVisualizationOptions:
                    if (_EqualizerPanel != null)
                        _EqualizerPanel.ApplyAudioVisualizationOptions();
                    return true;
                case EUICSimpleCommands.eApplyTimeshift:
                    ToggleTimeshiftVisible();
                    return true;

                default:
                    return false;
            }
        }

        #region TopOsdManager
        /// <summary>
        /// On this screen the channel-panel menu opens the EPG or the channel list.
        /// </summary>
        override protected void DoMenuWhenChannelContextMenu(MenuEventParams menuEventParams)
        {
            MenuPanelFunctions.ShowEpgOrTvChannelList(OwnerAppWindow);
        }
        #endregion
        #region OSDManagerForms.IOSDManagerOwner 
        /// <summary>
        /// The flag is ignored; the top panel always gets the radio top color.
        /// </summary>
        public override void OSDManagerOwner_SetTopTranserency(bool tr)
        {
            _TopOsdPanel.MySetBackgroundColor(ProgSharedRes.MyColors.RadioTopPanel);
        }
        /// <summary>
        /// Sets the bottom panel color with the buttons color.
        /// </summary>
        public override void OSDManagerOwner_SetBottomTranserency(bool tr)
        {
            // As with the top panel, the flag is ignored.
            _BottomOsdPanel.MySetBackgroundColor(ProgSharedRes.MyColors.RadioButtonsPanel);
        }
        #endregion IOSDManagerOwner
    }
}
