/*
 * Builds the row under the equalizer bands. The row always holds a mode caption. Equalizer,
 * timeshift and spectrum image buttons are created only when bNeedButtons is set, and the
 * constructor ties that flag to fullscreen right-side mode. Create must run first: it builds the
 * row and then wires key handlers to whichever controls exist. UpdateButtons later shows, hides or
 * dims the buttons from engine capabilities, and skips the work while its three inputs are
 * unchanged. The key handlers move remote-control focus across this row and up or right into the
 * bands panel that the owning EqualizerPanel exposes.
 */
using ProgSharedRes;
using Xamarin.Forms;
using PriroRel.MyViews;
using ccl = CPC.Engines.Main;

namespace PriroRel.RightSideForms.Equalizer
{
    internal class EqualizerButtonsPanel
    {
        internal ImageButtonView _EqualizarButton;
        internal ImageButtonView _TimeshiftSwitcherImageButton;
        internal ImageButtonView _SpectrumButton;
        StackLayout _EqualizerButtonsLayout = new StackLayout();
        internal FocusableCaptionLabel _EqualizerModeText = new FocusableCaptionLabel();

        /// <summary>
        /// Decides whether CreateLayout builds the image buttons. It starts equal to _IsTvMode and
        /// must be settled before Create runs, since only CreateLayout adds the buttons.
        /// </summary>
        internal bool bNeedButtons;

        EqualizerPanel _EqualizerPanel;

        /// <summary>
        /// CreateLayout always adds the caption, so this is true once Create has run, even when no
        /// image buttons exist; before Create it is false.
        /// </summary>
        internal bool IsAnyButtons { get { return _EqualizerButtonsLayout.Children.Count > 0; } }
        /// <summary>
        /// Full vertical space of the row including its top margin; the landscape layout subtracts
        /// it when sizing the bands.
        /// </summary>
        internal double Height { get { return _EqualizerButtonsLayout.Height + _EqualizerButtonsLayout.Margin.VerticalThickness; } }
        internal bool IsTvMode { get { return _IsTvMode; } }

        bool _IsTvMode;
		/// <summary>
		/// Inputs of the last UpdateButtons pass that changed the buttons. All start false, so a
		/// first call where every input is false returns early and leaves the buttons hidden as
		/// CreateLayout made them.
		/// </summary>
		bool _LastButtonsSpectrumPossible;
		bool _LastButtonsIsPossible;
		bool _LastEngineUsed;
        public EqualizerButtonsPanel(EqualizerPanel eqPanel)
        {
            _EqualizerPanel = eqPanel;
            _IsTvMode = eqPanel.OwnerAppWindow.RightSideManager.RightSideMode == UIC.RightSide.ERightSideMode.FULLSCREEN;
            bNeedButtons = _IsTvMode;
        }

        public View Create()
        {
            CreateLayout();
            SetupEvents();
            return _EqualizerButtonsLayout;
        }

        void CreateLayout()
        {
            // With a remote control present the caption joins focus navigation, which lets the key
            // handlers below start from it.
            if (UIC.Managers.InputTypeManager.bRcPressent)
            {
                _EqualizerModeText._FormsMyControlHelper.IsFocusable = true;
                _EqualizerModeText._FormsMyControlHelper.IsFocusEffect = true;
            }

            // Children are added left to right: equalizer button, caption, timeshift button,
            // spectrum button; the DPAD handlers walk focus in this order.
            _EqualizerButtonsLayout.Orientation = StackOrientation.Horizontal;
            _EqualizerButtonsLayout.VerticalOptions = LayoutOptions.Center;
            _EqualizerButtonsLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            _EqualizerButtonsLayout.Margin = new Thickness(0, UIC.Dimentions.LeftRightBorder, 0, 0);

            // Buttons start hidden and square, sized to the extra-large font size; UpdateButtons
            // decides later whether they show.
            if (bNeedButtons)
            {
                _EqualizarButton = new ImageButtonView(true);
                _EqualizarButton.Margin = new Thickness(0, UIC.Dimentions.ToolBarButtonDiv, UIC.Dimentions.ToolBarButtonDiv, UIC.Dimentions.ToolBarButtonDiv);
                _EqualizarButton.HeightRequest = _EqualizarButton.WidthRequest = UIC.Dimentions.Font_ExtraLarge;
                _EqualizarButton.Source = UIImagesManager.MyImageFromResource("equalizer");
                _EqualizarButton.IsVisible = false;
                _EqualizerButtonsLayout.Children.Add(_EqualizarButton);
            }
            _EqualizerModeText.VerticalOptions = LayoutOptions.Center;
            // Only display formats ranking below HVGA get the medium font; the others keep the
            // caption's default size.
            if (UIC.DisplayState.DisplayFormat2 < UIC.EDisplayFormat.HVGA)
                _EqualizerModeText.FontSize = UIC.Dimentions.Font_Medium;
            _EqualizerModeText.HorizontalOptions = LayoutOptions.FillAndExpand;
            _EqualizerModeText.Margin = new Thickness(UIC.Dimentions.VerticalDivForElements);
            _EqualizerModeText.MaxLines = 1;
            _EqualizerModeText._FormsMyControlHelper.IsPressEffect = true;
            _EqualizerModeText.VerticalOptions = LayoutOptions.Center;
            _EqualizerButtonsLayout.Children.Add(_EqualizerModeText);

            if (bNeedButtons)
            {
                _TimeshiftSwitcherImageButton = new ImageButtonView(true);
                _SpectrumButton = new ImageButtonView(true);

                _TimeshiftSwitcherImageButton.Margin = new Thickness(UIC.Dimentions.ToolBarButtonDiv);
                _TimeshiftSwitcherImageButton.Source = UIImagesManager.MyImageFromResource("toolbar_now");
                _TimeshiftSwitcherImageButton.HeightRequest = _TimeshiftSwitcherImageButton.WidthRequest = UIC.Dimentions.Font_ExtraLarge;
                _TimeshiftSwitcherImageButton.IsVisible = false;
                _EqualizerButtonsLayout.Children.Add(_TimeshiftSwitcherImageButton);

                _SpectrumButton.Margin = new Thickness(UIC.Dimentions.ToolBarButtonDiv);
                _SpectrumButton.Source = UIImagesManager.MyImageFromResource("equalizer_spectrum");
                _SpectrumButton.HeightRequest = _SpectrumButton.WidthRequest = UIC.Dimentions.Font_ExtraLarge;
                _SpectrumButton.IsVisible = false;
                _EqualizerButtonsLayout.Children.Add(_SpectrumButton);
            }
        }

        void SetupEvents()
        {
            // The caption always exists, but the buttons stay null unless bNeedButtons was set, so
            // each subscription is guarded.
            if (_EqualizerModeText != null)
                _EqualizerModeText._FormsMyControlHelper.MyKeyPress += EqualizerModeTextKeyPress;
            if(_TimeshiftSwitcherImageButton != null)
                _TimeshiftSwitcherImageButton._FormsMyControlHelper.MyKeyPress += TimeshiftImage_KeyPress;
            if(_SpectrumButton!=null)
                _SpectrumButton._FormsMyControlHelper.MyKeyPress += SpectrumImage_KeyPress;
        }

        public bool IsVisible
        {
            get
            {
                return _EqualizerButtonsLayout.IsVisible;
            }
            set
            {
                _EqualizerButtonsLayout.IsVisible = value;
            }
        }

        /// <summary>
        /// Nothing happens when the spectrum button was not created, which also means no image
        /// buttons exist. spectrumPossible is filled by the current engine and stays false when no
        /// engine is current, because the &amp;&amp; skips the call.
        /// </summary>
        public void UpdateButtons(BaseEngine.IEqualizerImplementation api, bool isPossibleNow)
        {
            bool spectrumPossible = false;
            bool equalizer = ccl.Engines.Current != null && ccl.Engines.Current.Engine_IsEqualizerPossible(out spectrumPossible);

			if (_SpectrumButton != null)
			{
				// Only spectrumPossible, isPossibleNow and the engine's equalizer answer are
				// compared. A change in ccl.IsEqualizerPossible, the pause state or the timeshift
				// setting alone is not applied until one of these three changes.
				if(_LastButtonsSpectrumPossible == spectrumPossible && isPossibleNow == _LastButtonsIsPossible && _LastEngineUsed == equalizer)
				{
					return;
				}
				_LastButtonsSpectrumPossible = spectrumPossible;
				_LastButtonsIsPossible = isPossibleNow;
				_LastEngineUsed = equalizer;

				// With an equalizer-capable engine, the spectrum button follows the engine's
				// spectrum support and is drawn at half opacity while isPossibleNow is false. For
				// example, spectrumPossible true with isPossibleNow false gives a visible button
				// at 0.5.
				if(equalizer)
				{
					_SpectrumButton.IsVisible = spectrumPossible;
					_SpectrumButton.Opacity = isPossibleNow ? 1 : 0.5;
				}
				else
				{
					_SpectrumButton.IsVisible = false;
				}
            
				if(_EqualizarButton != null)
					_EqualizarButton.IsVisible = ccl.IsEqualizerPossible;
            
				if(_TimeshiftSwitcherImageButton != null)
				{
					// The timeshift button needs pause support, a file that is not old and non-TV
					// mode. Beyond that it also needs spectrum support and timeshift enabled in
					// settings; otherwise it is hidden.
					if (CPC.Engines.HybridTimeShift._m.IsPausePossible && !IsTvMode && !CPC.Engines.HybridTimeShift._m.IsFileOld)
					{
						_TimeshiftSwitcherImageButton.IsVisible = spectrumPossible && !IsTvMode && CPC.Engines.Settings.EnginesSettings.TimeShift.IsTimeshiftEnabled;
						_TimeshiftSwitcherImageButton.Opacity = isPossibleNow ? 1 : 0.5;
					}
					else
					{
						_TimeshiftSwitcherImageButton.IsVisible = false;
					}
				}
			}
        }

        /// <summary>
        /// These handlers act only on key-down but set handled for both down and up, so the
        /// matching key-up is consumed too. Left moves to the equalizer button only while it is
        /// visible; otherwise the key is left for other handlers.
        /// </summary>
        void EqualizerModeTextKeyPress(object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled)
        {
            switch (args.UpdatedKey)
            {
                case UIC.Actions.MyKeycode.DPAD_LEFT:
                    if (_EqualizarButton != null && _EqualizarButton.IsVisible)
                    {
                        if (args.bIsDown)
                        {
                            UIC.PlatformDepended.API.UiSounds.PlayLeft();
                            ((PriroRel.FtvAppWindows.AppWindowForms)_EqualizerPanel.OwnerAppWindow).FocusManager.DoRequestFocus(_EqualizarButton);
                        }
                        handled = true;
                    }
                    break;
                // Up targets the first band whenever a bands panel exists, playing the sound only
                // on key-down.
                case UIC.Actions.MyKeycode.DPAD_UP:
                    if (_EqualizerPanel.EqualizerBandsPanel != null)
                    {
                        if (args.bIsDown)
                        {
                            UIC.PlatformDepended.API.UiSounds.PlayUp();
                            _EqualizerPanel.EqualizerBandsPanel.FocusOnFirstBand();
                        }

                        handled = true;
                    }
                    break;
                case UIC.Actions.MyKeycode.DPAD_RIGHT:
                    {
                        // Right goes to the timeshift button when it exists and is visible,
                        // otherwise to the spectrum button when visible, otherwise to the bands.
                        ImageButtonView view = _TimeshiftSwitcherImageButton;
                        if (view == null || view.IsVisible == false)
                            view = _SpectrumButton;
                        if (view != null && view.IsVisible)
                        {
                            if (args.bIsDown)
                                ((PriroRel.FtvAppWindows.AppWindowForms)_EqualizerPanel.OwnerAppWindow).FocusManager.DoRequestFocus(view);
                            handled = true;
                        }
                        else if (_EqualizerPanel.EqualizerBandsPanel != null)
                        {
                            if (args.bIsDown)
                            {
                                UIC.PlatformDepended.API.UiSounds.PlayRight();
                                _EqualizerPanel.EqualizerBandsPanel.DoRightKey();
                            }
                            handled = true;
                        }
                        break;
                    }
                // Enter is consumed in every case, even with no bands panel; on key-down it
                // forwards to the panel's IEqualizerIternalApi_OnOkInBand.
                case UIC.Actions.MyKeycode.ENTER:
                    if (args.bIsDown)
                    {
                        UIC.PlatformDepended.API.UiSounds.PlayClick();
                        _EqualizerPanel.IEqualizerIternalApi_OnOkInBand();
                    }
                    handled = true;
                    break;
            }
        }

        /// <summary>
        /// From the timeshift button, Right goes to the spectrum button if it is visible, else
        /// passes Right on to the bands panel. Right is marked handled even when neither target
        /// exists, so focus stays put. Other keys are not handled here.
        /// </summary>
        void TimeshiftImage_KeyPress(object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled)
        {
            if(args.UpdatedKey== UIC.Actions.MyKeycode.DPAD_RIGHT)
            {
                if (_SpectrumButton != null && _SpectrumButton.IsVisible)
                {
                    if (args.bIsDown)
                        ((PriroRel.FtvAppWindows.AppWindowForms)_EqualizerPanel.OwnerAppWindow).FocusManager.DoRequestFocus(_SpectrumButton);
                }
                else if(_EqualizerPanel.EqualizerBandsPanel!=null)
                {
                    if (args.bIsDown) 
                        _EqualizerPanel.EqualizerBandsPanel.DoRightKey();
                }
                handled = true;
            }
        }

        /// <summary>
        /// From the spectrum button, Right enters the bands panel when one exists. Without bands,
        /// and with cyclic moving enabled, key-down sends GotoLeftPanel to the owner window. Right
        /// is consumed either way.
        /// </summary>
        void SpectrumImage_KeyPress(object sender, UIC.Helpers.UICKeyEventArgs args, ref bool handled)
        {
            if (args.UpdatedKey == UIC.Actions.MyKeycode.DPAD_RIGHT)
            {
                if(_EqualizerPanel.EqualizerBandsPanel != null)
                {
                    if (args.bIsDown) 
                    {
                        UIC.PlatformDepended.API.UiSounds.PlayRight();
                        _EqualizerPanel.EqualizerBandsPanel.DoRightKey();
                    }
                    handled = true;
                    return;
                }

                if (UIC.Options.bCyclicMoving)
                {
                    if (args.bIsDown)
                    {
                        UIC.PlatformDepended.API.UiSounds.PlayRight();
                        _EqualizerPanel.OwnerAppWindow.IUIMainApi_SendSimpleCommand(UIC.AppWindows.EUICSimpleCommands.GotoLeftPanel);
                    }
                }
                handled = true;
            }
        }
    }
}
