using System;
using System.Threading;
using CPC.Engines;
using CPC.PlatformDepended;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Helpers;

namespace UIC.OSD
{
    /// <summary>
    /// Which panel the OSD shows over the picture. The manual modes were asked for by the user
    /// and stay until closed; the others hide after AutoHideSeconds without a key or touch.
    /// </summary>
    public enum EOSDMode { None, ChannelInfo, ManualChannelInfo, GuideInfo, Volume, Zoom, ColorParameters, ManualColorParameters }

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

        protected abstract void ApplyMode(EOSDMode mode);
        protected abstract bool PanelOnKeypress(UICKeyEventArgs args, ref bool processByGui);
        protected abstract bool IsPossibleForAutoHide();
        protected abstract void TickPanels();
        protected abstract void UpdateInformation();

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
