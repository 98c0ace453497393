/*
 * Runs a channel or file through a LibVLCSharp MediaPlayer and reports the player's state to the
 * owning engine. Play2 checks the URL, creates the player on first use through InitMediaPlayer,
 * gives it a Media and starts it. VLC's Playing, Buffering, Vout, EndReached, EncounteredError and
 * VolumeChanged events then report status, media properties and the picture's resolution back to
 * the owner and the video window controller. The inherited _bTerminated flag gates those
 * callbacks. Play2 and InitMediaPlayer clear it, and ResetPlayer and DestroyMediaPlayer set it, so
 * events raised while a player stops or is disposed are ignored.
 */
using BaseEngine;
using BaseEngine.VideoSurface;
using BaseTypes;
using CPC.Engines;
using CPC.Engines.SystemPlayers;
using CPC.PlatformDepended;
using PriroRel.WPF;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;
using UIC.AppWindows;
using UIC.Managers;
using Xamarin.Forms;

namespace PriroRel.PlaybackEngines
{
    using LibVLCSharp.Shared;
    using Tools;
    using Log = CPC.Engines.Log;
    using Settings = CPC.Engines.Settings;

    internal class LibVLCPlayerImp : BaseUIPlayerImplementation
    {
        private MediaPlayer _MediaPlayer;
        private LibVlcEqualizer _LibVlcEqualizer;
        /// <summary>
        /// The last volume levels asked for, kept so SetVolume can apply them again after mute
        /// changes, new playback or a volume change made inside VLC; 1 is full volume until the
        /// first call.
        /// </summary>
        private float _LastVolumeLog = 1;
        private float _LastVolumeLine = 1;
        /// <summary>
        /// Kept by this class rather than read from VLC: intPause flips it on each pause toggle,
        /// and Play2 clears it.
        /// </summary>
        private bool _Paused;
        /// <summary>
        /// Set once a non-zero resolution has been passed to UpdateVideoResolution, and cleared by
        /// Play2; while set, Vout, the polling in MediaPlayer_Playing, intGetMediaInfo and
        /// OnPrepared no longer report the size.
        /// </summary>
        private bool _bStillNoOnVideoChange;
        /// <summary>
        /// The mute state asked for through DoMute; SetVolume turns it into VLC's Mute flag and a
        /// volume of 0.
        /// </summary>
        private bool _MuteGraphLevel;
        /// <summary>
        /// The properties last returned by intGetMediaInfo, compared with each new query so the
        /// properties event is raised only on change; Play2 clears it, so the first query of a new
        /// playback always raises it.
        /// </summary>
        private MediaProperties _LastMediaProperties;
        /// <summary>
        /// The zoom lives in the ZoomIn action rather than in this object, so reads and writes go
        /// through that action's stored value.
        /// </summary>
        private int _LastZoom { get => UIC.Actions.Items.ZoomIn.GetZoom(); set => UIC.Actions.Items.ZoomIn.SetZoom(value); }
        private Ratio _LastRatio;

        /// <summary>
        /// The TV window's size in pixels, set by OnSize and used by VideoWindow_SetZoom2 to fit
        /// the picture; both stay 0 until the first size change.
        /// </summary>
        private float _ProgDVB_ViewWidth;
        private float _ProgDVB_ViewHeight;

        internal MediaPlayer MediaPlayer { get => _MediaPlayer; }
        /// <summary>
        /// Comes from the owning LibVLCEngine; while it is null, InitMediaPlayer creates no player
        /// and Play2 starts nothing.
        /// </summary>
        private LibVLCSharp.Shared.LibVLC _LibVLC { get => ((LibVLCEngine)SystemPlayerImpOwner)._LibVLC; }

        /// <summary>
        /// True from the moment InitMediaPlayer creates the player until DestroyMediaPlayer
        /// disposes of it.
        /// </summary>
        public override bool intIsInited()
        {
            return _MediaPlayer != null;
        }


        internal LibVLCPlayerImp(ISystemPlayerImpOwner own) : base(own)
        {
        }

        public void OnInitFromNativeRenderer(string[] vlcparams)
        {
            (SystemPlayerImpOwner as LibVLCEngine).OnInitFromNativeRenderer(vlcparams);
        }

        /// <summary>
        /// Creates the player only once, under the same lock that DestroyMediaPlayer takes. A later
        /// call with a player already in place only asks the video window controller to recreate
        /// its surface.
        /// </summary>
        private void InitMediaPlayer()
        {
            lock (this)
            {
                if (_MediaPlayer == null && _LibVLC != null)
                {
                    Log.WriteLine("VLC.new");
                    _MediaPlayer = new MediaPlayer(_LibVLC);
                    _MediaPlayer.Playing += MediaPlayer_Playing;
                    _MediaPlayer.Buffering += MediaPlayer_Buffering;
                    // The network buffer, in milliseconds, comes from the engine settings and is
                    // set before any media is given to the player.
                    _MediaPlayer.NetworkCaching = (uint)Settings.EnginesSettings.BufferingMS;
                    _MediaPlayer.EncounteredError += _MediaPlayer_EncounteredError;
                    _MediaPlayer.Vout += MediaPlayer_Vout;
                    _MediaPlayer.EndReached += _MediaPlayer_EndReached;
                    _MediaPlayer.VolumeChanged += MediaPlayer_VolumeChanged;

                    _LibVlcEqualizer = new LibVlcEqualizer(_MediaPlayer);

                    // The brightness parameter may be missing, so it alone is checked for null.
                    // The handlers write to _MediaPlayer, so DestroyMediaPlayer removes them
                    // before disposing of the player.
                    var c = VideoColorsController.GetBrightnessColorParameter();
                    if (c != null)
                        c.OnChanged += OnBrightnessChanged;
                    VideoColorsController.GetContrastColorParameter().OnChanged += OnContrastChanged;
                    VideoColorsController.GetSaturationColorParameter().OnChanged += OnSaturationChanged;
                    VideoColorsController.GetHueColorParameter().OnChanged += OnHueChanged;
                    UIC.Actions.Items.ZoomIn.OnChanged += OnZoomChanged;
                    // The new player starts with the saved colours.
                    VideoColorsController.SetupColorParameters(GraphID.MediaPlayerGraphID());

                    _MediaPlayer.EnableHardwareDecoding = Settings.EnginesSettings.LibVlc.bUseHardware;
                    if (!String.IsNullOrEmpty(Settings.EnginesSettings.LibVlc.AudioDevice))
                        _MediaPlayer.SetAudioOutput(Settings.EnginesSettings.LibVlc.AudioDevice);

                    // With video output set to none, no window handle is bound and the TV window's
                    // size is not tracked.
                    if (!LibVLCEngine.IsVideoOutputNone)
                        BindToTvWindow();

                    // Cleared only after the player and its handlers are set up, so VLC callbacks
                    // take effect from here on.
                    _bTerminated = false;
                    if (_VideoWindowController != null)
                    {
                        _VideoWindowController.IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType.WPF, SystemPlayerImpOwner.ISystemPlayerImpOwner_GetVideoPanelOfPlayer());
                    }
                }
                else
                {
                    // The player already exists, so only the surface is rebuilt.
                    if (_VideoWindowController != null)
                    {
                        _VideoWindowController.IVideoWindowController_RequestRecreateOfSurface();
                    }
                }
            }
        }

        /// <summary>
        /// A method of its own, so that InitMediaPlayer also runs where WPF does not (Mono). The
        /// first channel plays behind the splash, before the TV window shows, so its OS window is
        /// made here.
        /// </summary>
        private void BindToTvWindow()
        {
            System.Windows.Interop.WindowInteropHelper w = new WindowInteropHelper(App.g_TvWindowOrNull);
            // EnsureHandle creates the native window even when the TV window has not been shown
            // yet, so VLC has a handle to draw into.
            _MediaPlayer.Hwnd = w.EnsureHandle();
            // Removing the handler before adding it keeps a single subscription when a player is
            // bound again after being recreated.
            App.g_TvWindowOrNull.SizeChanged -= TvWindow_SizeChanged;
            App.g_TvWindowOrNull.SizeChanged += TvWindow_SizeChanged;
        }

        /// <summary>
        /// The TV window's size, in pixels, is the size the picture is zoomed in.
        /// </summary>
        private void TvWindow_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            OnSize(UIC.DisplayState.DipToPixels(e.NewSize.Width), UIC.DisplayState.DipToPixels(e.NewSize.Height));
        }

        /// <summary>
        /// Connects the engine only when a controller is attached where there was none. A
        /// replacement or a null is just stored, and InitMediaPlayer connects a stored controller
        /// when it creates the player.
        /// </summary>
        public override void intSetVideoWindowController(IVideoWindowController ipi)
        {
            if (_VideoWindowController == null && ipi != null)
            {
                _VideoWindowController = ipi;
                _VideoWindowController.IVideoWindowController_OnPlayerEngineConnect(EVideoSurfaceType.WPF, SystemPlayerImpOwner.ISystemPlayerImpOwner_GetVideoPanelOfPlayer());
            }
            else
                _VideoWindowController = ipi;
        }

        private void OnBrightnessChanged()
        {
            _MediaPlayer.SetAdjustFloat(VideoAdjustOption.Brightness, VideoColorsController.ToFloat(Settings.CpcEnginesOptions.Brightness));
        }

        private void OnContrastChanged()
        {
            _MediaPlayer.SetAdjustFloat(VideoAdjustOption.Contrast, VideoColorsController.ToFloat(Settings.CpcEnginesOptions.Contrast));
        }

        private void OnSaturationChanged()
        {
            _MediaPlayer.SetAdjustFloat(VideoAdjustOption.Saturation, VideoColorsController.ToFloat(Settings.CpcEnginesOptions.Saturation));
        }

        private void OnHueChanged()
        {
            // VLC's hue is in degrees, -180..180, and 0 leaves the picture as it is: 50 gives 0.
            _MediaPlayer.SetAdjustFloat(VideoAdjustOption.Hue, (VideoColorsController.ToFloat(Settings.CpcEnginesOptions.Hue) - 1) * 180);
        }

        /// <summary>
        /// Raised by the ZoomIn action; the zoom is read back from that action and applied to the
        /// player.
        /// </summary>
        private void OnZoomChanged()
        {
            VideoWindow_SetZoom2(_LastZoom);
        }

        #region --------------- TVP Functions -----------------


        /// <summary>
        /// Ignored after termination, so stopping the player for a new channel or destroying it
        /// does not report the end of playback.
        /// </summary>
        private void _MediaPlayer_EndReached(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            Sync.UIRunAsync(() =>
            {
                StaticEngineEvents.DoPlaybackFinished(GraphID.MediaPlayerGraphID());
            });
        }

        /// <summary>
        /// VLC has created its video output, so the picture's size can be read. The adjust filter
        /// is switched on here and the zoom is applied again, because the fit depends on the
        /// picture's size.
        /// </summary>
        private void MediaPlayer_Vout(object sender, MediaPlayerVoutEventArgs e)
        {
            if (!_bStillNoOnVideoChange)
            {
                uint x = 0;
                uint y = 0;
                if (_MediaPlayer.Size(0, ref x, ref y))
                      if (x > 0) UpdateVideoResolution((int)x, (int)y);
            }
            // VLC takes the colours only while the picture's adjust filter is on.
            _MediaPlayer.SetAdjustInt(VideoAdjustOption.Enable, 1);
            VideoWindow_SetZoom2(_LastZoom);
        }

        /// <summary>
        /// A VLC error is reported to the owner as a crash, unless the player is being stopped or
        /// destroyed.
        /// </summary>
        private void _MediaPlayer_EncounteredError(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.Crash);
        }

        /// <summary>
        /// On Playing, the saved zoom and ratio are applied and the status is reported, then
        /// OnPrepared restores the channel's tracks and the size.
        /// </summary>
        private void MediaPlayer_Playing(object sender, EventArgs e)
        {
            if (_bTerminated) return;
            OnPlayStatus();
            OnPrepared();
            // VLC may not know the picture's size yet, so the size is queried on the UI thread
            // every 100 ms, up to 20 times over 2000 ms, and the loop ends early once a resolution
            // is reported or the player terminates.
            Task.Run(() =>
            {
                int ms = 2000;
                while (ms > 0)
                {
                    if (_bTerminated || _bStillNoOnVideoChange) break;
                    Sync.UIRunAsync(() =>
                    {
                        if (!_bTerminated && !_bStillNoOnVideoChange)
                        {
                            try
                            {
                                uint x = 0;
                                uint y = 0;
                                if (_MediaPlayer.Size(0, ref x, ref y))
                                    if (x > 0) UpdateVideoResolution((int)x, (int)y);
                            }
                            catch (Exception ex)
                            {
                                CPC.UILog.Log(ex.ToString());
                            }
                        }
                    });
                    ms = ms - 100;
                    Thread.Sleep(100);
                }
            });
        }

        /// <summary>
        /// Stops and disposes of the player and leaves _MediaPlayer null, so the next Play2 creates
        /// a new one.
        /// </summary>
        public override void DestroyMediaPlayer(string debugSource, bool forRecreate)
        {
            Log.WriteLine("VLC.DestroyMediaPlayer - " + debugSource);
            lock (this)
            {
                // A recreate request with no player does nothing, so handlers are not removed
                // twice.
                if (forRecreate && _MediaPlayer == null) return;
                if (_LibVlcEqualizer != null)
                {
                    _LibVlcEqualizer.Destroy();
                }

                // The colour and zoom handlers are removed first so they can no longer reach the
                // player that is disposed of below.
                var c = VideoColorsController.GetBrightnessColorParameter();
                if (c != null)
                    c.OnChanged -= OnBrightnessChanged;
                VideoColorsController.GetContrastColorParameter().OnChanged -= OnContrastChanged;
                VideoColorsController.GetSaturationColorParameter().OnChanged -= OnSaturationChanged;
                VideoColorsController.GetHueColorParameter().OnChanged -= OnHueChanged;
                UIC.Actions.Items.ZoomIn.OnChanged -= OnZoomChanged;

                // Set before stopping, so events VLC raises while it stops are ignored.
                _bTerminated = true;
                ResetPlayer();
                Log.WriteLine("VLC.RCB");
                if (_VideoWindowController != null)
                {
                    _VideoWindowController.IVideoWindowController_OnPlayerEngineDisconnect();
                }
                if (_MediaPlayer != null)
                {
                    CPC.Engines.Log.g_EngineLog.WriteLineNoEOF("VLC.Dispose MediaPlayer ");
                    // The window handle is cleared before Dispose so VLC lets go of the TV window.
                    _MediaPlayer.Hwnd = IntPtr.Zero;

                    // An exception from Dispose is logged and swallowed, and the field is cleared
                    // either way.
                    try
                    {
                        _MediaPlayer.Dispose();
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine("VLC.Crash in MediaPlayer.Dispose " + e.Message);
                    }
                    CPC.Engines.Log.Write("VLC.4");
                    _MediaPlayer = null;
                }
            }
            Log.Write("VLC.OK\r\n");
        }

        /// <summary>
        /// Stops the current playback and marks the player terminated, so VLC events raised by the
        /// stop are ignored; Play2 clears the flag right after calling this.
        /// </summary>
        private void ResetPlayer()
        {
            Log.WriteLine("VLC.ResetPlayer");
            {
                _bTerminated = true;
                MPStop();
            }
        }

        /// <summary>
        /// A cache of 100 reports the stream as open; any other value reports buffering with the
        /// percentage truncated to an int, e.g. 42.7 gives 42.
        /// </summary>
        private void MediaPlayer_Buffering(object sender, MediaPlayerBufferingEventArgs e)
        {
            if (_bTerminated) return;
            if ((int)e.Cache == 100)
            {
                SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.OpenOK);
            }
            else
            {
                SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.Buffering, (int)e.Cache);
            }
        }

        public override void MPStop()
        {
            // Does nothing before the player exists; errors from Stop are only logged.
            if (_MediaPlayer == null) return;
            try
            {
                _MediaPlayer.Stop();
            }
            catch (Exception e)
            {
                Log.WriteLine("MPStop " + e.Message);
            }
        }

        /// <summary>
        /// intPause toggles the pause state, so DoPause and DoPlay call it only when _Paused
        /// differs from the wanted state.
        /// </summary>
        public override void DoPause()
        {
            if (!_Paused)
                intPause();
        }

        public override void DoPlay()
        {
            if (_Paused)
                intPause();
        }

        /// <summary>
        /// Pauses or resumes only when the player exists and the media can pause; otherwise it
        /// returns ErrorCommandNotAllowedNow.
        /// </summary>
        public override BaseEngine.Graph.EPauseResult intPause()
        {
            if (intIsInited() && _MediaPlayer.CanPause)
            {
                try
                {
                    _MediaPlayer.Pause();
                }
                catch (Exception e)
                {
                    Log.WriteLine("Pause " + _Paused.ToString() + " " + e.Message);
                }
                // The flag is flipped even when Pause threw, after the exception has been logged.
                _Paused = !_Paused;
                return (_Paused) ? BaseEngine.Graph.EPauseResult.Yes : BaseEngine.Graph.EPauseResult.No;
            }
            return BaseEngine.Graph.EPauseResult.ErrorCommandNotAllowedNow;
        }

        public override bool IsPaused()
        {
            return _Paused;
        }

        #endregion

        #region ------------------ Playback ----------------
        /// <summary>
        /// Replays the last PlayParams given to Play2; does nothing if nothing has been played.
        /// </summary>
        internal void TryReopenLastChannel()
        {
            if (_LastPlayParams != null)
                Play2(_LastPlayParams);
        }

        /// <summary>
        /// Applies the saved volume again only when the mute state really changes.
        /// </summary>
        public override void DoMute(bool mute)
        {
            if (_MuteGraphLevel != mute)
            {
                _MuteGraphLevel = mute;
                SetVolume(_LastVolumeLog, _LastVolumeLine);
            }
        }

        /// <summary>
        /// Starts playback of p, resetting the state of the previous playback first. Returns false
        /// only for a URL that is neither readable nor the delayed marker. An empty URL, a delayed
        /// URL and init or media errors still return true, and the errors are reported to the owner
        /// instead.
        /// </summary>
        public override bool Play2(
            PlayParams p)
        {
            ResetPlayer();
            this._bTerminated = false;
            _LastMediaProperties = null;
            _AutoRatio = CPC.Customization.CpcEnginesCustomManager.Current.GetForceRatio();
            _bStillNoOnVideoChange = false;
            _Paused = false;
            _LastPlayParams = p;
            // A channel brings its own saved zoom and ratio; without one, 100 and unknown are
            // used.
            if (_LastPlayParams.Channel != null)
            {
                _LastZoom = _LastPlayParams.Channel.m_Zoom;
                _LastRatio = _LastPlayParams.Channel.m_Ratio;
            }
            else
                SetDefaultChannelParams();

            string url = p.GetFixedUrl();
            int posR = url.IndexOf('\\');
            // An unreadable URL never reaches VLC: the delayed-URL marker reports DelayedURL, and
            // anything else reports BadURL. Both states are set on a worker thread.
            if (!Channel.IsReadableUrl(url))
            {
                if (Channel.CHANNEL_DELAYED_URL == url)
                {
                    Task.Run(() =>
                    {
                        SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.DelayedURL);
                    });
                    return true;
                }
                else
                {
                    Task.Run(() =>
                    {
                        SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.BadURL);
                    });
                    return false;
                }
            }

            // An empty URL reports no connection and plays nothing.
            if (string.IsNullOrEmpty(url))
            {
                Task.Run(() =>
                {
                    SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.None);
                });
                return true;
            }

            // Reported before the player is created, so the owner sees Preparing while VLC opens
            // the stream.
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.Preparing);

            // The time is kept as the engine's start time in intUpdateTimeShiftStatus.
            _LastSetChannelTime = DateTime.UtcNow;
            try
            {
                InitMediaPlayer();
            }
            catch (Exception e)
            {
                // A failed init is reported asynchronously, but Play2 goes on, and any error from
                // the media step is reported as well.
                Log.WriteLine("VLC.Init Error: " + e.Message);
                Task.Run(() =>
                {
                    SystemPlayerImpOwner.ISystemPlayerImpOwner_SetErrorFromProvider(new TextErrorMsg(CPC.Loc.g.GetString("Format not supported")));
                });
            }
            // Local paths are opened as files and anything else as a location, e.g. a network
            // stream.
            if (_LibVLC != null)
            {
                try
                {
                    Media media = new Media(_LibVLC, url, MyUrl.IsLocalStrict(url) ? FromType.FromPath : FromType.FromLocation);
                    // The start position is passed in whole seconds, so 90.7 s gives
                    // ":start-time=90".
                    if (p.FileStartPosition != TimeSpan.Zero)
                    {
                        media.AddOption($":start-time={(int)p.FileStartPosition.TotalSeconds}");
                    }
                    // The user agent is quoted so that spaces in it stay part of the option.
                    if (!string.IsNullOrEmpty(p.UserAgent))
                        media.AddOption(string.Format(":http-user-agent='{0}'", p.UserAgent));
                    _MediaPlayer.Media = media;
                    // The player keeps its own reference to the media.
                    media.Dispose();
                    _MediaPlayer.Play();
                    // The saved volume and mute state are applied again after Play, so a newly
                    // created player gets them too.
                    SetVolume(_LastVolumeLog, _LastVolumeLine);
                    // VLC's own mouse and key handling is turned off in the video window.
                    _MediaPlayer.EnableMouseInput = false;
                    _MediaPlayer.EnableKeyInput = false;
                }
                catch (Exception e)
                {
                    Log.WriteLine("VLC.SetDataSource Error: " + e.Message);
                    SystemPlayerImpOwner.ISystemPlayerImpOwner_SetErrorFromProvider(new TextErrorMsg(CPC.Loc.g.GetString("Format not supported")));
                }
            }
            return true;
        }

        public override void SetSurface(VideoSurfaceWrapper s, bool possibleForStartPlayStatus, string debugStr)
        {
        }

        /// <summary>
        /// Only the controller is disconnected; the player itself is kept.
        /// </summary>
        public override void OnDestroySurface()
        {
            lock (this)
            {
                if (_VideoWindowController != null)
                {
                    _VideoWindowController.IVideoWindowController_OnPlayerEngineDisconnect();
                }
            }
        }

        #endregion

        #region ---------------- VolumeController --------------

        /// <summary>
        /// Stores the levels even when the player does not exist yet, so Play2 can apply them
        /// later. Only the line level reaches VLC, as a percentage: 0.8 gives a volume of 80.
        /// </summary>
        public override void SetVolume(float volumeLog, float volumeLine)
        {
            if (_bTerminated) return;
            _LastVolumeLine = volumeLine;
            _LastVolumeLog = volumeLog;
            if (intIsInited())
            {
                if (Log.g_EngineLog != null && Log.g_EngineLog.IsLogEnabled)
                    Log.WriteLine("VLC.SetVolume " + _LastVolumeLine.ToString());

                // While muted, VLC gets both its Mute flag and a volume of 0.
                float v = (_MuteGraphLevel ? 0 : _LastVolumeLine);
                _MediaPlayer.Mute = _MuteGraphLevel;
                _MediaPlayer.Volume = (int)(v * 100);
            }
        }

        /// <summary>
        /// When VLC reports a volume that differs from the one set here, the stored one is applied
        /// again on a worker thread, e.g. a reported 0.5 against an expected 80.
        /// </summary>
        private void MediaPlayer_VolumeChanged(object sender, MediaPlayerVolumeChangedEventArgs e)
        {
            if (_bTerminated) return;
            if ((int)((_MuteGraphLevel ? 0 : _LastVolumeLine) * 100) != (int)Math.Round(e.Volume * 100))
            {
                Task.Run(() =>
                {
                    SetVolume(_LastVolumeLog, _LastVolumeLine);
                });
            }
        }
        #endregion

        #region -------------- Video View To BaseImp ------

        /// <summary>
        /// A negative player ratio is replaced with the base class's automatic ratio.
        /// </summary>
        public override void OnRatio(int width, int height, float playerRatio, bool notDoubleSetlayout)
        {
            if (_bTerminated) return;
            base.OnRatio(width, height, playerRatio < 0 ? OnRatio_AUTO_RATIO : playerRatio, notDoubleSetlayout);
        }

        /// <summary>
        /// Parses VLC's aspect ratio string, e.g. "16:9" gives Ratio(16, 9). A null or empty
        /// string, a value without exactly one colon, or a part outside 0..255 gives a default
        /// Ratio.
        /// </summary>
        private Ratio GetRatio()
        {
            String ratio = _MediaPlayer.AspectRatio;
            if (!String.IsNullOrEmpty(ratio))
            {
                var vars = ratio.Split(new char[] { ':' });
                if (vars.Length == 2)
                {
                    int x = MyStrings.SafeToInt(vars[0]);
                    int y = MyStrings.SafeToInt(vars[1]);
                    if (x <= 255 && y <= 255 && x >= 0 && y >= 0)
                    {
                        return new Ratio((byte)x, (byte)y);
                    }
                }
            }
            return new Ratio();
        }
        /// <summary>
        /// Rounds to two decimals and drops them for whole rates: 25 gives 2500, so "25"; 29.97
        /// gives 2997, so "29.97"; 23.976 gives 2398, so "23.98". The comma is replaced so cultures
        /// that use it as the decimal separator still give a dot.
        /// </summary>
        private string Fps2String(float v)
        {
            var i = (int)(v * 1000.0f + 5) / 10;
            if (i % 100 == 0)
                return (i / 100).ToString();
            return (i / 100.0).ToString("F2").Replace(",", ".");
        }
        /// <summary>
        /// Reads the size, frame rate, ratio, audio and subtitle details from the player and raises
        /// the properties event only when the width, height, frame rate or audio channels differ
        /// from the last result. Exceptions are swallowed, so a partly filled result is still
        /// compared and returned.
        /// </summary>
        public override MediaProperties intGetMediaInfo()
        {
            MediaProperties mi = new MediaProperties();

            if (intIsInited() && !_bTerminated)
            {
                try
                {
                    uint x = 0;
                    uint y = 0;
                    // The picture's size comes from video output 0; when it cannot be read, the
                    // width, height, frame rate and ratio stay unset.
                    if (_MediaPlayer.Size(0, ref x, ref y))
                    {
                        mi.m_Width = (int)x;
                        mi.m_Height = (int)y;

                        if (_MediaPlayer.Fps > 0)
                            mi.m_FrameRate = Fps2String(_MediaPlayer.Fps);

                        mi.m_AspectRatio = GetRatio();

                        mi.m_VideoPid = 100;
                        if (x > 0 && !_bStillNoOnVideoChange)
                        {
                            UpdateVideoResolution((int)x, (int)y);
                        }
                    }
                    // The output channel mode gives a first channel count, e.g. 2 for stereo and 5
                    // for Dolby surround; any audio track read below replaces it.
                    switch (_MediaPlayer.Channel)
                    {
                        case AudioOutputChannel.Error:
                            break;
                        case AudioOutputChannel.Stereo:
                            mi.m_AudioChannels = 2;
                            break;
                        case AudioOutputChannel.RStereo:
                            mi.m_AudioChannels = 2;
                            break;
                        case AudioOutputChannel.Left:
                            mi.m_AudioChannels = 1;
                            break;
                        case AudioOutputChannel.Right:
                            mi.m_AudioChannels = 1;
                            break;
                        case AudioOutputChannel.Dolbys:
                            mi.m_AudioChannels = 5;
                            break;
                    }

                    // For each audio track, its channel count and rate overwrite the values, so
                    // with several tracks the last one wins.
                    if (_MediaPlayer.Media != null && _MediaPlayer.Media.Tracks != null)
                    {
                        foreach (var tr in _MediaPlayer.Media.Tracks)
                        {
                            switch (tr.TrackType)
                            {
                                case TrackType.Audio:
                                    mi.m_AudioChannels = (int)tr.Data.Audio.Channels;
                                    mi.m_AudioBitrate = (int)tr.Data.Audio.Rate;
                                    break;
                                case TrackType.Video:
                                    break;
                                case TrackType.Text:
                                    break;

                            }
                        }
                    }
                    // With more than one audio track, one less than the count is reported: 3 gives
                    // 2 audio streams.
                    if (_MediaPlayer.AudioTrackCount > 1)
                    {
                        mi.m_AudioStreams = _MediaPlayer.AudioTrackCount - 1;
                        mi.m_AudioPid = 100;
                    }
                    if (_MediaPlayer.SpuCount > 0)
                    {
                        mi.m_IsSubtitlesPresent = true;
                    }
                }
                catch
                {
                }
            }
            // Width, height, frame rate and audio channels are compared, but the bitrate and
            // subtitle flag are not.
            if (_LastMediaProperties == null ||
                _LastMediaProperties.m_Width != mi.m_Width || _LastMediaProperties.m_Height != mi.m_Height ||
                _LastMediaProperties.m_FrameRate != mi.m_FrameRate ||
                _LastMediaProperties.m_AudioChannels != mi.m_AudioChannels)
            {
                StaticEngineEvents.DoMediaProperties(GraphID.MediaPlayerGraphID(), mi);
            }
            _LastMediaProperties = mi;
            return mi;
        }

        /// <summary>
        /// Lists the audio tracks, or the subtitle tracks when needAudio is false, skipping
        /// descriptions with a negative Id. current is an index into the returned list, not a track
        /// Id, and stays -1 when no listed track is active.
        /// </summary>
        public override List<StreamItem> intGetTracks(Channel ch, bool needAudio, out int current)
        {
            current = -1;
            List<StreamItem> list = new List<StreamItem>();
            if (intIsInited())
            {
                try
                {
                    if (needAudio)
                    {
                        for (int i = 0; i < _MediaPlayer.AudioTrackCount; ++i)
                        {
                            var fTrack = _MediaPlayer.AudioTrackDescription[i];
                            if (fTrack.Id < 0)
                                continue;
                            // Because negative Ids are skipped, the index can differ from the
                            // description's position: Ids -1, 1, 2 with track 2 active give a
                            // two-item list with current 1.
                            if (_MediaPlayer.AudioTrack == fTrack.Id)
                            {
                                current = list.Count;
                            }
                            list.Add(new StreamItem(ch, fTrack.Name, fTrack.Id, !needAudio));
                        }
                    }
                    else
                    {
                        if (ch != null && ch.Mpeg != null && ch.Mpeg.m_rawCurrentSubtitle >= 0)
                        {
                            var currentSubtitle = ch.Mpeg.m_LngStreams[ch.Mpeg.m_rawCurrentSubtitle];//== Not Used
                        }
                        for (int i = 0; i < _MediaPlayer.SpuCount; ++i)
                        {
                            var fTrack = _MediaPlayer.SpuDescription[i];
                            if (fTrack.Id < 0)
                                continue;
                            if (_MediaPlayer.Spu == fTrack.Id)
                            {
                                current = list.Count;
                            }
                            list.Add(new StreamItem(ch, fTrack.Name, fTrack.Id, !needAudio));
                        }
                    }
                }
                catch
                {
                }
            }
            return list;
        }


        /// <summary>
        /// A null item turns subtitles off; a subtitle item is used only while subtitles are
        /// enabled in the settings, and any other item selects an audio track. It returns true even
        /// when the player does not exist or the call fails.
        /// </summary>
        public override bool SetSubtitlesTrack(StreamItem item)
        {
            if (intIsInited())
            {
                try
                {
                    if (item == null)
                    {
                        _MediaPlayer.SetSpu(-1);
                    }
                    else if (item.IsSubtitles)
                    {
                        _MediaPlayer.SetSpu((Settings.EnginesSettings.bEnableSubtitles) ? item.IndexFromPid : -1);
                    }
                    else
                    {
                        _MediaPlayer.SetAudioTrack(item == null ? -1 : item.IndexFromPid);
                    }
                }
                catch (Exception e)
                {
                    Log.WriteLine("MP::SetSubtitles crash! " + e.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Fills tss as time shift for a time-shift channel, or for any seekable media longer than
        /// a minute while playing or paused; anything else is reported as preview.
        /// </summary>
        public override void intUpdateTimeShiftStatus(ref TimeShiftStatus tss)
        {
            if (tss == null || _MediaPlayer == null) return;
            if (_bTerminated) return;

            long d = (_MediaPlayer.Media != null) ? _MediaPlayer.Media.Duration : 0;
            bool bIsTS = _LastPlayParams != null && _LastPlayParams.Channel != null && _LastPlayParams.Channel.m_TunerType == ETunerType.TimeShift;
            if (_Paused || _MediaPlayer.IsPlaying)
            {
                if (d > 60000)
                {
                    if (_MediaPlayer.IsSeekable)
                    {
                        bIsTS = true; 
                    }
                }
            }
            if (bIsTS)
            {
                try
                {
                    // Position is a fraction of the duration, so 0.25 of 120000 ms gives 30000 ms,
                    // and a negative position is clamped to 0.
                    long x = (long)(_MediaPlayer.Position * d);
                    if (x < 0) x = 0;
                    tss.m_UtcEngineStartTime = _LastSetChannelTime;
                    // The range is laid out from local midnight, converted to UTC: the end is
                    // midnight plus the duration and the view time is midnight plus the played
                    // part.
                    tss.m_UtcBeginTime = DateTime.Now.Date.ToUniversalTime();
                    tss.m_UtcEndTime = tss.m_UtcBeginTime + TimeSpan.FromMilliseconds(d);
                    tss.m_UtcViewTime = tss.m_UtcBeginTime + TimeSpan.FromMilliseconds(x);
                    tss.m_BufferUsedPercent = 100;
                    tss.m_Type = EPlaybackType.TimeShift;
                }
                catch (Exception e)
                {
                    Log.WriteLine("MP::Engine_UpdateTimeShiftStatus crash! " + e.ToString());
                }
            }
            else
            {
                tss.m_Type = EPlaybackType.Preview;
            }
        }

        /// <summary>
        /// Seeks to an absolute time, or by an offset from the current time. Returns true when the
        /// seek call did not throw, and false when the player does not exist or the call failed.
        /// </summary>
        public override bool intNavChangePosition(TimeSpan seconds, bool isOffset, int generation)
        {
            if (intIsInited())
            {
                try
                {
                    if (isOffset)
                    {
                        // The current time is derived as Position × Duration in milliseconds, e.g.
                        // 0.5 of 600000 ms is 300 s, plus a 30 s offset seeks to 330 s.
                        _MediaPlayer.SeekTo(TimeSpan.FromMilliseconds(_MediaPlayer.Position * _MediaPlayer.Media.Duration) + seconds);
                    }
                    else
                    {
                        _MediaPlayer.SeekTo(seconds);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Log.WriteLine("VLC.Engine_NavChangePosition Error " + e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Hands out the equalizer created together with the player when LibVLC supports one, and
        /// otherwise falls back to the base implementation.
        /// </summary>
        public override IEqualizerImplementation GetOrCreateEqualizer(bool force, out bool isPossibleNow)
        {
            if (LibVlcEqualizer.IsPossible)
            {
                isPossibleNow = true;
                return _LibVlcEqualizer;
            }
            return base.GetOrCreateEqualizer(force, out isPossibleNow);
        }

        #endregion

        #region -------------- Events processing ----------
        private void OnPrepared()
        {
            // This locks on _MediaPlayer and then on this, while InitMediaPlayer and
            // DestroyMediaPlayer take only this. The termination checks repeat under the inner
            // lock because a destroy can run in between; a destroy that has already ended has
            // left no player to lock on.
            var mp = _MediaPlayer;
            if (mp == null) return;
            lock (mp)
            {
                if (_bTerminated) return;
                if (_VideoWindowController != null && _MediaPlayer != null)
                {
                    // The channel's saved subtitle and audio choices are restored only when the
                    // media has more than one track of that kind; a subtitle is restored only
                    // while subtitles are enabled in the settings.
                    if (_LastPlayParams != null && _LastPlayParams.Channel != null && _LastPlayParams.Channel.Mpeg != null)
                    {
                        int index = ((Settings.EnginesSettings.bEnableSubtitles) ? _LastPlayParams.Channel.Mpeg.GetSubtitlesIndexOrMinus() : -1);
                        if (index >= 0 && _MediaPlayer.SpuCount > 1) _MediaPlayer.SetSpu(_LastPlayParams.Channel.Mpeg.m_LngStreams[index].ID);

                        index = _LastPlayParams.Channel.Mpeg.slowGetAudioIndex();
                        if (index >= 0 && _MediaPlayer.AudioTrackCount > 1) _MediaPlayer.SetAudioTrack(_LastPlayParams.Channel.Mpeg.m_LngStreams[index].ID);
                    }
                    uint x = 0;
                    uint y = 0;
                    _MediaPlayer.Size(0, ref x, ref y);
                    if (x == 0)
                    {
                        var ds = AppWindowsManager.PlaybackWindow.DisplayState;
                        x = (uint)ds.ScreenWidthPixels;
                        y = (uint)ds.ScreenHeightPixels;
                    }
                    else
                    {
                        if (Log.g_EngineLog.IsLogEnabled) Log.WriteLine($"VLC.OnPrepared size {x}x{y}");
                        lock (this)
                        {
                            if (_bTerminated) return;
                            if (x > 0 && !_bStillNoOnVideoChange) UpdateVideoResolution((int)x, (int)y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when VLC reports Playing: it applies the saved zoom and ratio, announces the start
        /// of playback, reports the stream as open and then queries the media properties, which
        /// raises the properties event for the new playback.
        /// </summary>
        internal void OnPlayStatus()
        {
            VideoWindow_SetZoom2(_LastZoom);
            VideoWindow_SetRatio(_LastRatio);
            EngineEvents.AsyncRaiseAfterInitPlayback(GraphID.MediaPlayerGraphID());
            SystemPlayerImpOwner.ISystemPlayerImpOwner_SetState(true, ENetworkConnectionStatus.OpenOK);
            intGetMediaInfo();
        }

        /// <summary>
        /// A positive width marks the resolution as reported, which stops further reporting until
        /// the next Play2. The size is passed to OnRatio with the ratio VLC currently reports.
        /// </summary>
        internal void UpdateVideoResolution(int width, int height)
        {
            if (width > 0)
            {
                _bStillNoOnVideoChange = true;
            }
            var ratio = GetRatio();
            OnRatio(width, height, ratio.FloatValue, false);
        }

        #endregion

        #region ----------------- ViewControling ------------------

        /// <summary>
        /// Used when the PlayParams carry no channel: 100 fits the picture to the window, and an
        /// unknown ratio leaves the aspect ratio to VLC.
        /// </summary>
        private void SetDefaultChannelParams()
        {
            _LastZoom = 100;
            _LastRatio = Ratio.Unknow();
        }

        public int VideoWindow_GetZoom()
        {
            return _LastZoom;
        }

        /// <summary>
        /// Stores the window size in pixels and applies the zoom again so the fit follows the new
        /// size.
        /// </summary>
        public void OnSize(int width, int height)
        {
                _ProgDVB_ViewWidth = width;
                _ProgDVB_ViewHeight = height;

            VideoWindow_SetZoom2(_LastZoom);
        }

        /// <summary>
        /// 100 fits the picture to the window (VLC's scale 0); another zoom scales the fitted
        /// picture, once the picture's and the window's sizes are known.
        /// </summary>
        public void VideoWindow_SetZoom2(int v)
        {
            _LastZoom = v;
            if (_MediaPlayer == null)
                return;
            uint x = 0;
            uint y = 0;
            // With a 1920x1080 window and a 1280x720 picture, the fit is min(1.5, 1.5) = 1.5, so a
            // zoom of 150 gives a scale of 2.25. An unknown picture or window size makes the fit
            // 0, so the scale becomes 0.
            float fit = _MediaPlayer.Size(0, ref x, ref y) && x > 0 && y > 0 ? Math.Min(_ProgDVB_ViewWidth / x, _ProgDVB_ViewHeight / y) : 0;
            _MediaPlayer.Scale = _LastZoom == 100 ? 0 : fit * _LastZoom / 100;
        }

        public Ratio VideoWindow_GetRatio()
        {
            return _LastRatio;
        }

        /// <summary>
        /// An automatic or unknown ratio clears VLC's aspect ratio so the source's own is used; any
        /// other is passed as "X:Y", e.g. "16:9".
        /// </summary>
        public void VideoWindow_SetRatio(Ratio r)
        {
            if (r.IsAutoOrUnknow)
                MediaPlayer.AspectRatio = null;
            else
                MediaPlayer.AspectRatio = $"{r.X}:{r.Y}";
        }

        public ELetterBox VideoWindow_GetLetterBox()
        {
            return ELetterBox.Off;
        }

        public void VideoWindow_SetLetterBox(ELetterBox lb)
        {
        }

        public static float CalcScale(View v, VideoSurfaceLayoutParams p)
        {
            if (p.WidthPx <= 0 || p.HeightPx <= 0) return 0;

            if (p.VideoPanelWidthPx <= 0 || p.VideoPanelHeightPx <= 0) return 0;

            float scale = Math.Min(p.VideoPanelWidthPx / p.WidthPx, p.VideoPanelHeightPx / p.HeightPx);

            return 0;
        }
        #endregion
    }
}
