using System;
using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.OSD.Timeshift;

namespace UIC.OSD
{
    /// <summary>
    /// Which panel the OSD shows over the picture. The manual modes were asked for by the user
    /// and stay until closed; the others hide after AutoHideSeconds without a key or touch.
    /// </summary>
    public enum EOSDMode { None, ChannelInfo, ManualChannelInfo, GuideInfo, Volume, Zoom, ColorParameters, ManualColorParameters, Equalizer }

    /// <summary>
    /// The OSD of a window: shows one bottom panel (with the toolbar on top) at a time, hands
    /// it the current channel, ticks it every second and hides it after its time, on Back or on
    /// a tap on the picture. The platform's subclass makes the panels.
    /// </summary>
    public abstract class OSDManager
    {
        public static double AutoHideSeconds = 5;

        protected readonly AppWindow OwnerAppWindow;
        public EOSDMode Mode { get; private set; }
        public bool IsNoneOrSubtitles { get { return Mode == EOSDMode.None; } }
        public event Action<EOSDMode> OnChangeMode;

        /// <summary>
        /// The traffic speed the toolbar's clock shows instead of the time while the traffic
        /// chart is pressed; -1 shows the time again.
        /// </summary>
        public long ClockTrafficValue = -1;

        readonly Timer _Timer;

        protected OSDManager(AppWindow w)
        {
            OwnerAppWindow = w;
            CurrentChannelStore.CurrentChannelChanged += OnCurrentChannelChanged;
            _Timer = new Timer(s => OnTimer(), null, 1000, 1000);
        }

        public void Show(EOSDMode mode)
        {
            OwnerAppWindow.AutoHideLeftSide.OnKeyEvent();
            if (mode == Mode)
            {
                UpdateInformation();
                return;
            }
            Mode = mode;
            ApplyMode(mode);
            OnChangeMode?.Invoke(mode);
        }

        public void IOSDPanelOwner_Close()
        {
            Show(EOSDMode.None);
        }

        public void ToNoneOrRecordMode()
        {
            Show(EOSDMode.None);
        }

        /// <summary>
        /// The time-shift bar is part of the channel info, which then stays until closed.
        /// </summary>
        public void ShowTimeshift(bool visible)
        {
            Show(visible ? EOSDMode.ManualChannelInfo : EOSDMode.None);
        }

        public void DoClockViewSetTrafficValue(long value)
        {
            ClockTrafficValue = value;
        }

        /// <summary>
        /// A tap on the picture shows the channel info, or hides what is shown.
        /// </summary>
        public void OnVideoTap()
        {
            Show(Mode == EOSDMode.None ? EOSDMode.ChannelInfo : EOSDMode.None);
        }

        /// <summary>
        /// The shown panel gets the key first; a key it leaves restarts nothing. With no panel
        /// shown, Enter shows the channel info; Back hides the panel that left it.
        /// </summary>
        public bool OnKeyEvent(UICKeyEventArgs args)
        {
            bool processByGui = true;
            if (Mode != EOSDMode.None && PanelOnKeypress(args, ref processByGui))
            {
                OwnerAppWindow.AutoHideLeftSide.OnKeyEvent();
                return true;
            }
            if (!args.bIsDown)
                return false;
            if (Mode == EOSDMode.None && args.UpdatedKey == MyKeycode.ENTER)
            {
                Show(EOSDMode.ManualChannelInfo);
                return true;
            }
            if (Mode != EOSDMode.None && args.UpdatedKey == MyKeycode.BACK)
            {
                Show(EOSDMode.None);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the timer's thread: the panels tick there, the hiding runs on the UI thread.
        /// </summary>
        public void OnTimer()
        {
            if (Mode == EOSDMode.None)
                return;
            TickPanels();
            if (IsPossibleForAutoHide() && OwnerAppWindow.AutoHideLeftSide.IsElapsed(AutoHideSeconds))
                Sync.UIRunAsync(() =>
                {
                    if (OwnerAppWindow.AutoHideLeftSide.IsElapsed(AutoHideSeconds) && IsPossibleForAutoHide())
                        Show(EOSDMode.None);
                });
        }

        void OnCurrentChannelChanged(SetChannelParams p)
        {
            Sync.UIRunAsync(() =>
            {
                if (Mode == EOSDMode.None)
                    Show(EOSDMode.ChannelInfo);
                else
                {
                    OwnerAppWindow.AutoHideLeftSide.OnKeyEvent();
                    UpdateInformation();
                }
            });
        }

        /// <summary>
        /// The equalizer of the sound, shown until closed.
        /// </summary>
        public void ShowEqualizarPanel()
        {
            Show(EOSDMode.Equalizer);
        }

        /// <summary>
        /// The time-shift buffer that a swipe over the picture moves in.
        /// </summary>
        public TimeShiftTimeWindow TimeShiftTimeWindow { get { return TimeShiftTimeWindow._m; } }

        /// <summary>
        /// A swipe ended without moving the playback: the position shown is the playback's again.
        /// </summary>
        public void AfterSwipe()
        {
            TimeShiftTimeWindow._m.CancelTracking();
        }

        /// <summary>
        /// The panel that holds the OSD's bars shows them again, after the application was in the
        /// background (first is false then).
        /// </summary>
        public abstract void OnInitParentPanel(bool first);

        /// <summary>
        /// The panel that held the OSD's bars goes: the OSD drops its panels and the bars.
        /// </summary>
        public abstract void OnDoneParentPanel();

        protected abstract void ApplyMode(EOSDMode mode);
        protected abstract bool PanelOnKeypress(UICKeyEventArgs args, ref bool processByGui);
        protected abstract bool IsPossibleForAutoHide();
        protected abstract void TickPanels();
        protected abstract void UpdateInformation();

        /// <summary>
        /// The OSD's bars keep out of the screen's unsafe edges, which the window's layout set.
        /// </summary>
        public virtual void ApplySafeArea()
        {
        }

        /// <summary>
        /// The screen turned: the panel shown is made again for the new orientation.
        /// </summary>
        public void OnRotate()
        {
            if (Mode != EOSDMode.None)
                ApplyMode(Mode);
        }

        /// <summary>
        /// The left menu opened or closed: an opening menu takes the panel away from the picture.
        /// </summary>
        public void OnLeftMenuVisibleChanged(bool visible)
        {
            if (visible)
                Show(EOSDMode.None);
        }
    }
}
