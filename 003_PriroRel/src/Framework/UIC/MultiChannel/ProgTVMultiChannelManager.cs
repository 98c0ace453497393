using BaseEngine;
using BaseTypes;
using CPC.Engines;
using CPC.PlatformDepended;
using NoPCL;
using UIC.AppWindows;

namespace UIC.MultiChannel
{
    /// <summary>
    /// The panel that plays the current channel in the playback window: the window makes one of
    /// the channel's kind (TV or radio) when a channel of another kind starts, and the old one
    /// goes. The panel is the video window controller of the playback engine's player.
    /// </summary>
    public class ProgTVMultiChannelManager
    {
        public static ProgTVMultiChannelManager _m = new ProgTVMultiChannelManager();

        /// <summary>
        /// A panel that plays a channel: the picture of a TV channel, the face of a radio one. It
        /// puts itself into the window's video area when made.
        /// </summary>
        public interface IPlaybackPanelBase : IVideoWindowController
        {
            void OnRotate();

            /// <summary>
            /// The window's layout got a new size.
            /// </summary>
            void OnResizeMainLayout();

            /// <summary>
            /// The panel leaves the video area.
            /// </summary>
            void OnDestroy();
        }

        IPlaybackPanelBase _Panel;
        bool _bPanelRadio;
        /// <summary>
        /// The player whose video window controller _Panel is.
        /// </summary>
        BaseUIPlayerImplementation _PanelPlayer;

        /// <summary>
        /// A TV channel plays.
        /// </summary>
        public bool IsTvPlayback { get; private set; }
        public event SimpleEventHandler IsTvPlaybackChanged;

        ProgTVMultiChannelManager()
        {
            CurrentChannelStore.CurrentChannelChanged += p => Sync.UIRunAsync(() => OnChannel(p.Channel));
        }

        void OnChannel(Channel ch)
        {
            AppWindow wnd = AppWindowsManager.PlaybackWindow;
            if (ch == null || wnd == null)
                return;
            if (_Panel == null || _bPanelRadio != ch.m_bRadio)
            {
                if (_Panel != null)
                {
                    if (_PanelPlayer != null)
                        _PanelPlayer.intSetVideoWindowController(null);
                    _PanelPlayer = null;
                    _Panel.OnDestroy();
                }
                _Panel = wnd.CreatePlaybackPanel(ch.m_bRadio);
                _bPanelRadio = ch.m_bRadio;
            }
            IBaseEngine engine = Main.PlaybackEngine;
            if (engine != null && _Panel != null && _PanelPlayer != engine.GetPlayer())
            {
                _PanelPlayer = engine.GetPlayer();
                _PanelPlayer.intSetVideoWindowController(_Panel);
            }
            if (IsTvPlayback != !ch.m_bRadio)
            {
                IsTvPlayback = !ch.m_bRadio;
                IsTvPlaybackChanged?.Invoke();
            }
        }

        public void OnRotate()
        {
            if (_Panel != null)
                _Panel.OnRotate();
        }

        public void OnResizeMainLayout()
        {
            if (_Panel != null)
                _Panel.OnResizeMainLayout();
        }
    }
}
