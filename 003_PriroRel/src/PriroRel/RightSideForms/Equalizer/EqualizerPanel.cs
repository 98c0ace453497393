/*
 * Drives the equalizer and spectrum area: it wires the button clicks and decides when the band
 * view and the spectrum view are shown. It also keeps the preset label in step with the engine. A
 * timer polls Main.GetEqualizer on a background thread and marshals each tick to the UI thread. A
 * change in whether the equalizer API exists triggers a full refresh, and otherwise the tick just
 * redraws the spectrum or the buttons. Its IEqualizerIternalApi methods are how the band panel
 * reports value changes, OK presses and focus exits. OnDestroy must be called to stop the timer,
 * unsubscribe the static playback event and turn off the engine spectrum.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using CPC.Loc;
using UIC.AppWindows;
using static UIC.Dimentions;
using ProgSharedRes;
using UIC.Actions;
using UIC.PlatformDepended.API;
using UIC.Managers;
using BaseEngine;
using PriroRel.MyViews.Helpers;
using PriroRel.MyViews;
using CPC.PlatformDepended;
using CPC.Engines;

namespace PriroRel.RightSideForms.Equalizer
{
    class EqualizerPanel : IEqualizerIternalApi
    {
        EqualizerPanelLayoutBase _EqualizerPanelLayout;

        internal EqualizerBandsPanel EqualizerBandsPanel
        {
            get
            {
                return _EqualizerPanelLayout._EqualizerBandsPanel;
            }
        }

        /// <summary>
        /// The interval is 300 ms while the spectrum is hidden and 50 ms while it is shown.
        /// EnableSpectrumView switches between the two.
        /// </summary>
        System.Timers.Timer _Timer;

        const int TIMER_WITH_STECTRUM = 50;
        const int TIMER_WITHOUT_STECTRUM = 300;

        bool _bIsDestroyd = false;

        public UIC.AppWindows.AppWindow OwnerAppWindow;

        private bool _LastTimeAllAPI = false;

        private bool _bLastSpectrumPossible = false;

        #region Local Resources Names
        string _Eq_UserPreset = null;
        #endregion

        private EqualizerButtonsPanel EqualizerButtonsPanel
        {
            get
            {
                return _EqualizerPanelLayout.EqualizerButtonsPanel;
            }
        }

        public EqualizerPanel(UIC.AppWindows.AppWindow w)
        {
            this.OwnerAppWindow = w;
            _EqualizerPanelLayout = EqualizerPanelLayoutBase.FactoryCreate(this);
        }

        /// <summary>
        /// Creating the layout comes first, because the button panel used below is read from it.
        /// The timer is created only once, even if this method is called again.
        /// </summary>
        public Xamarin.Forms.View CreateView4(MiddlePanelTouchTransparencyView TouchTransparencyView)
        {
            var view = _EqualizerPanelLayout.DoCreateLayout();

            if (TouchTransparencyView != null)
            {
                _EqualizerPanelLayout.AddTouchTransparencyView(TouchTransparencyView);
            }

            var b = EqualizerButtonsPanel;

            if (b._EqualizarButton != null)
            {
                b._EqualizarButton._FormsMyControlHelper.Click += () =>
                {
                    ShowEqualizer(true);
                };
            }
            if (b._EqualizerModeText != null)
            {
                b._EqualizerModeText._FormsMyControlHelper.Click += EqualizerPresset_Click;
            }
            if (b._TimeshiftSwitcherImageButton != null)
            {
                b._TimeshiftSwitcherImageButton._FormsMyControlHelper.Click += PriroRel.OSD.ChannelInfoTimeShiftModel.ToggleTimeshiftVisible;
            }


            if (b._SpectrumButton != null)
            {
                b._SpectrumButton._FormsMyControlHelper.Click += SpectrumButtonClick;
            }
            if (_Timer == null)
            {
                _Timer = new System.Timers.Timer();
                _Timer.Interval = TIMER_WITHOUT_STECTRUM;
                _Timer.Elapsed += OnTimer;
            }

            bool pffIsFake;
            var api = CPC.Engines.Main.GetEqualizer(true, out pffIsFake);

            // Setting _LastTimeAllAPI to api == null makes the check in UpdateAllIfNeed,
            // _LastTimeAllAPI != (api != null), true whatever api is. So the first call always
            // does a full refresh of the buttons, preset text and spectrum.
            _LastTimeAllAPI = api == null;


            UpdateAllIfNeed(api, pffIsFake);

            if (_Timer != null)
                _Timer.Start();

            // OnDestroy unsubscribes this handler; without that the static event would keep this
            // panel alive. A second CreateView4 call subscribes it only once.
            CPC.Engines.GraphStatus.OnPlaybackStatusChanged -= GraphStatus_OnPlaybackStatusChanged;
            CPC.Engines.GraphStatus.OnPlaybackStatusChanged += new CPC.Engines.GraphStatus.PlaybackStatusChangedHandler(GraphStatus_OnPlaybackStatusChanged);

            return view;
        }


        /// <summary>
        /// In TV mode the bands are always wanted. Otherwise the stored bShowRadioEqualizer option
        /// decides.
        /// </summary>
        bool IsNeedEqBand()
        {
            if (EqualizerButtonsPanel.IsTvMode)
            {
                return true;
            }
            return UIC.Options.bShowRadioEqualizer;
        }

        /// <summary>
        /// Stays true until either the first Started status or any real band state change through
        /// EnableEqBands. So playback start applies the default band state at most once and does
        /// not override a choice the user already made.
        /// </summary>
        private bool _WaitState = true;
        private void GraphStatus_OnPlaybackStatusChanged(ENetworkConnectionStatus status)
        {
            if (status == ENetworkConnectionStatus.Started)
            {
                if (!_bIsDestroyd && _WaitState)
                {
                    _WaitState = false;

                    CPC.PlatformDepended.Sync.UIRunAsync(() =>
                    {

                        try
                        {
                            if (!_bIsDestroyd)
                                EnableEqBands(IsNeedEqBand(), false);
                        }
                        catch
                        { 
                            // it can disposed
                        }
                    });
                }
            }
        }
        /// <summary>
        /// The band view is shown without toggling first. In the half-right display formats the
        /// focus then goes to the preset text button: directly, or through
        /// IEqualizerIternalApi_FocusFromBands, which also targets that button.
        /// </summary>
        public void AfterCreate()
        {
            ShowEqualizer(false);

            if (UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.HalfRightLong || UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.HalfRightWide)
            {
                if (_EqualizerPanelLayout._EqualizerBandsPanel != null)
                {
                    this.IEqualizerIternalApi_FocusFromBands(false);
                }
                else
                {
                    (OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoRequestFocus(EqualizerButtonsPanel._EqualizerModeText);
                }
            }
        }

        private bool SetEqStateNotInited = true;

        /// <summary>
        /// Returns true only when the API changed between present and absent. In that case the
        /// buttons, preset text and spectrum state are all rebuilt, and OnTimer skips its lighter
        /// update.
        /// </summary>
        private bool UpdateAllIfNeed(BaseEngine.IEqualizerImplementation api, bool isPossible)
        {
            if (_LastTimeAllAPI != (api != null))
            {
                _LastTimeAllAPI = api != null;

                EqualizerButtonsPanel.UpdateButtons(api, isPossible);

                UpdateEqImageAndPresetText(api);
                UpdateSpectrumViewState(api);

                return true;
            }
            return false;
        }

        private void EqualizerPresset_Click()
        {

            bool pffIsFake;
            var presses = CPC.Engines.Main.GetEqualizer(false, out pffIsFake);
            if (presses == null)
            {
                return;
            }

            short CurrentPresset;

            var Presets = presses.GetPressets(out CurrentPresset);
            if (Presets == null)
            {
                return;
            }

            // idx is the list position of the current preset, or -1 when no preset ID matches.
            // With presets of IDs 5, 7 and 9 and current ID 7, idx is 1.
            int idx = -1;

            List<string> names = new List<string>();

            foreach (var p in Presets)
            {
                if (p.ID == CurrentPresset)
                {
                    idx = names.Count;
                }
                names.Add(p.Name);
            }

            // The popup returns a list position, which is mapped back to a preset ID through the
            // same Presets list that built the names.
            new PriroRel.PopupDialogs.PopupCustomListMenu(OwnerAppWindow).Show(names, idx, g.GetString("Eq_Presets"), "Eq_Presets",
                (int index) =>
                {
                    IEqualizerIternalApi_Select(Presets[index].ID);
                }
            , false);

        }



        /// <summary>
        /// In TV mode the button flips the spectrum and also saves the new state through SetSpectr.
        /// </summary>
        private void SpectrumButtonClick()
        {
            if (EqualizerButtonsPanel.IsTvMode)
            {
                // -> Visible <-> Gone
                SetSpectr(!_EqualizerPanelLayout.IsVisualizationEnabled);
            }
            else
            {
                ShowSpectPopupMenu();
            }
        }

        public void ShowSpectPopupMenu()
        {
        }


        /// <summary>
        /// When visualization is on and should stay on, the view is disabled and then enabled again
        /// so it is rebuilt with the current options.
        /// </summary>
        public void ApplyAudioVisualizationOptions()
        {
            if (!UIC.OptionsElements.AudioVisualizationOptions.GetCurrentVisible(OwnerAppWindow))
            {
                SetSpectr(false);
            }
            else
            {
                if (!_EqualizerPanelLayout.IsVisualizationEnabled)
                {
                    SetSpectr(true);
                }
                else
                {
                    // enabled -> check and update
                    _EqualizerPanelLayout.DisableVisualizationView();
                    _EqualizerPanelLayout.EnableVisualizationView();
                }
            }
        }


        /// <summary>
        /// The mode is saved in the options before the view changes, so GetCurrentVisible matches
        /// what is on screen.
        /// </summary>
        public void SetSpectr(bool v)
        {
            UIC.OptionsElements.AudioVisualizationOptions.SetCurrentMode(OwnerAppWindow, v, UIC.OptionsElements.AudioVisualizationOptions.CurrentName);

            EnableSpectrumView(v);
        }


        /// <summary>
        /// Acts only when the API changes between present and absent. The spectrum is then shown
        /// only if the options want it and the API exists.
        /// </summary>
        private void UpdateSpectrumViewState(BaseEngine.IEqualizerImplementation api)
        {
            var newVal = api != null;
            if (newVal != _bLastSpectrumPossible)
            {
                _bLastSpectrumPossible = newVal;

                EnableSpectrumView(UIC.OptionsElements.AudioVisualizationOptions.GetCurrentVisible(OwnerAppWindow) && newVal);
            }
        }

        /// <summary>
        /// Does nothing when there is no equalizer. In TV mode, taggle flips the current band state
        /// and false forces the bands on. In radio mode, taggle flips the saved bShowRadioEqualizer
        /// option, which then decides.
        /// </summary>
        public void ShowEqualizer(bool taggle)
        {

            bool pffIsFake;
            if (CPC.Engines.Main.GetEqualizer(false, out pffIsFake) == null)
            {
                return;
            }

            bool enabled = false;
            if (_EqualizerPanelLayout.EqualizerButtonsPanel.IsTvMode)
            {
                if (taggle)
                    enabled = !_EqualizerPanelLayout.IsEqBandsEnabled;
                else
                    enabled = true;
            }
            else
            {
                if (taggle)
                    UIC.Options.bShowRadioEqualizer = !UIC.Options.bShowRadioEqualizer;


                enabled = UIC.Options.bShowRadioEqualizer;
            }


            EnableEqBands(enabled, false);
            // Focus moves only if the layout really turned the bands on, and only for
            // remote-control input.
            if (enabled && _EqualizerPanelLayout.IsEqBandsEnabled)
            {
                if (UIC.Managers.InputTypeManager.bRcPressent)
                    _EqualizerPanelLayout._EqualizerBandsPanel.FocusOnFirstBand();
            }

        }



        public void DisableSpectrInEngine()
        {
            BaseEngine.Graph.ApSpecterEnable(false);
        }

        /// <summary>
        /// The flag is set first, so timer ticks and playback callbacks already queued to the UI
        /// thread return without touching the disposed layout.
        /// </summary>
        public void OnDestroy()
        {
            _bIsDestroyd = true;

            CPC.Engines.GraphStatus.OnPlaybackStatusChanged -= GraphStatus_OnPlaybackStatusChanged;

            if (_Timer != null)
            {
                _Timer.Stop();
                _Timer.Dispose();
                _Timer = null;
            }

            DisableSpectrInEngine();

            _EqualizerPanelLayout.OnDestroy();
        }


        /// <summary>
        /// Runs on a System.Timers thread, so all the work is posted to the UI thread and checks
        /// _bIsDestroyd again there.
        /// </summary>
        internal void OnTimer(Object source, EventArgs e)
        {
            CPC.PlatformDepended.Sync.UIRunAsync(() =>
            {
                if (_bIsDestroyd)
                    return;

                bool pffIsFake;
                var api = CPC.Engines.Main.GetEqualizer(true, out pffIsFake);

                if (!UpdateAllIfNeed(api, pffIsFake))
                {
                    if (_EqualizerPanelLayout.IsVisualizationEnabled)
                    {
                        _EqualizerPanelLayout.AudioVisualizationUpdateValues();
                    }
                    else
                    {
                        EqualizerButtonsPanel.UpdateButtons(api, pffIsFake);
                    }
                }
            });
        }


        /// <summary>
        /// The preset is stored in the options even when the engine has no equalizer, then applied
        /// to the engine if there is one. The band values are re-read afterwards, so the sliders
        /// show the preset's gains.
        /// </summary>
        public void IEqualizerIternalApi_Select(short id)
        {
            if (_bIsDestroyd)
                return;

            UIC.Options.EqualizerPreset = id;

            bool pffIsFake;
            var eq = CPC.Engines.Main.GetEqualizer(false, out pffIsFake);
            if (eq != null)
                eq.SetPreset(id);

            UpdateEqImageAndPresetText(eq);

            // Selecting the "none" equalizer leaves the band state unchanged. Other presets show
            // the bands if IsNeedEqBand allows.
            if (eq != null && !eq.IsEqualizerNone())
            {
                EnableEqBands(IsNeedEqBand(), false);
            }

            if (_EqualizerPanelLayout._EqualizerBandsPanel != null)
            {
                _EqualizerPanelLayout._EqualizerBandsPanel.UpdateValues(this);
            }
        }

        private void UpdateEqImageAndPresetText(BaseEngine.IEqualizerImplementation eq)
        {
            if (eq == null)
                return;

            string txt = "";


            short id;
            txt = eq.GetCurrentPreset(out id, g.GetString("Eq_UserPreset"));


            SetEqState(txt, !eq.IsEqualizerNone());
        }


        /// <summary>
        /// Requests that match the current state return early, so the engine and timer are not
        /// touched again. The engine spectrum is turned on only when the engine is loaded, but the
        /// view and the 50 ms interval are switched either way.
        /// </summary>
        internal void EnableSpectrumView(bool en)
        {
            if (en == _EqualizerPanelLayout.IsVisualizationEnabled)
                return;

            if (en)
            {
                _EqualizerPanelLayout.EnableVisualizationView();

                if (_Timer != null)
                    _Timer.Interval = TIMER_WITH_STECTRUM;

                if (CPC.PlatformDepended.EnginesCreator.IsProgEngineLoaded())
                {
                    BaseEngine.Graph.ApSpecterEnable(true);
                }
            }
            else
            {
                DisableSpectrInEngine();
                _EqualizerPanelLayout.DisableVisualizationView();

                if (_Timer != null)
                    _Timer.Interval = TIMER_WITHOUT_STECTRUM;
            }
        }


        /// <summary>
        /// Any real change clears _WaitState, so a later playback start cannot undo it. In TV mode
        /// the new state is also written to bShowRadioEqualizer. The save flag is passed on to the
        /// layout.
        /// </summary>
        private void EnableEqBands(bool en, bool save)
        {
            if (en == _EqualizerPanelLayout.IsEqBandsEnabled)
                return;
            _WaitState = false;

            if (EqualizerButtonsPanel.IsTvMode)
            {
                UIC.Options.bShowRadioEqualizer = en;
            }


            _EqualizerPanelLayout.EnableEqBands2(en, save, this);
        }


        /// <summary>
        /// The return value means the OK press was handled. TV mode closes the OSD. Otherwise OK
        /// closes the bands, saving their values, or else the spectrum, and returns false when
        /// neither was open.
        /// </summary>
        public bool IEqualizerIternalApi_OnOkInBand()
        {
            if (EqualizerButtonsPanel.IsTvMode)
            {
                if (OwnerAppWindow.OSD != null)
                    OwnerAppWindow.OSD.IOSDPanelOwner_Close();

                return true;
            }
            else
            {
                var isOpened = _EqualizerPanelLayout.IsEqBandsEnabled;
                if (isOpened)
                {
                    EnableEqBands(false, true);
                }
                else
                {
                    isOpened = _EqualizerPanelLayout.IsVisualizationEnabled;
                    if (isOpened)
                    {
                        EnableSpectrumView(false);
                    }
                }
                // handled
                return isOpened;
            }
        }

        /// <summary>
        /// Any band edit saves all band values as the user preset and shows that preset name as
        /// enabled. The localized name is looked up once and cached.
        /// </summary>
        public void IEqualizerIternalApi_OnBandValueChange(short index)
        {
            _EqualizerPanelLayout._EqualizerBandsPanel.SaveUserValues();
            if (_Eq_UserPreset == null)
                _Eq_UserPreset = g.GetString("Eq_UserPreset");

            SetEqState(_Eq_UserPreset, true);
        }
        public void IEqualizerIternalApi_SetEqualizervalue(short index, short value)
        {
            bool pffIsFake;
            var eq = CPC.Engines.Main.GetEqualizer(false, out pffIsFake);
            if (eq != null)
                eq.SetBand(index, value);
        }


        public void IEqualizerIternalApi_FocusFromBands(bool isLast)
        {
            (OwnerAppWindow as PriroRel.FtvAppWindows.AppWindowForms).FocusManager.DoRequestFocus(EqualizerButtonsPanel._EqualizerModeText);
        }

        #region Equalizer State Changing

        /// <summary>
        /// The last name and enabled state shown are cached, so the image and label are only
        /// replaced when they change. SetEqStateNotInited forces both to be written on the first
        /// call.
        /// </summary>
        private void SetEqState(string presetName, bool enabled)
        {
            if (enabled != _SetEqState_Enabled || SetEqStateNotInited)
            {
                _SetEqState_Enabled = enabled;
                if (EqualizerButtonsPanel._EqualizarButton != null)
                {
                    EqualizerButtonsPanel._EqualizarButton.Source = UIImagesManager.MyImageFromResource(enabled ? "equalizer" : "equalizer_off");
                }

            }

            if (presetName != _SetEqState_Name || SetEqStateNotInited)
            {
                _SetEqState_Name = presetName;
                EqualizerButtonsPanel._EqualizerModeText.Text = "EQ: " + presetName;
            }

            SetEqStateNotInited = false;
        }
        /// <summary>
        /// Starts as null and false. Because SetEqStateNotInited is true at first, these starting
        /// values never stop the first update.
        /// </summary>
        private string _SetEqState_Name = null;
        private bool _SetEqState_Enabled = false;
        #endregion

    }
}
