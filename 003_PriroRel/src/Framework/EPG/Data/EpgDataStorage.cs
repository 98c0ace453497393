using System.Collections.Generic;

namespace EPG.Data
{
    /// <summary>
    /// The guide data, with the channel being watched.
    /// </summary>
    public class EpgDataStorage
    {
        public EpgChannel CurrentEpgChannel;

        /// <summary>
        /// The guide of each channel, replaced by the TV engine when it loads.
        /// </summary>
        internal List<EpgChannel> Channels = new List<EpgChannel>();

        /// <summary>
        /// The guide of the channel, or null.
        /// </summary>
        public EpgChannel GetChannel(BaseTypes.ChannelID id)
        {
            return Channels.Find(c => c.OrigenalChannel != null && c.OrigenalChannel.m_ID.CompareIDes(id) == 0);
        }

        public delegate void ActiveTelecastChangedHandler(EpgDataStorage storage, EpgDataChangedEventArgs e);

        private readonly object _ActiveTelecastLock = new object();
        private ActiveTelecastChangedHandler _ActiveTelecastChanged;
        private System.Threading.Timer _ActiveTelecastTimer;
        private EpgChannel _ActiveTelecastChannel;
        private EpgEvent _ActiveTelecast;

        /// <summary>
        /// Raised, on a timer's thread, when the programme running on the channel watched changes:
        /// another channel is watched or a programme begins or ends. Checked every second while
        /// anyone listens.
        /// </summary>
        public event ActiveTelecastChangedHandler ActiveTelecastChanged
        {
            add
            {
                lock (_ActiveTelecastLock)
                {
                    _ActiveTelecastChanged += value;
                    if (_ActiveTelecastTimer == null)
                    {
                        _ActiveTelecastChannel = CurrentEpgChannel;
                        _ActiveTelecast = RunningEvent(_ActiveTelecastChannel, System.DateTime.UtcNow);
                        _ActiveTelecastTimer = new System.Threading.Timer(s => CheckActiveTelecast(), null, 1000, 1000);
                    }
                }
            }
            remove
            {
                lock (_ActiveTelecastLock)
                {
                    _ActiveTelecastChanged -= value;
                    if (_ActiveTelecastChanged == null && _ActiveTelecastTimer != null)
                    {
                        _ActiveTelecastTimer.Dispose();
                        _ActiveTelecastTimer = null;
                    }
                }
            }
        }

        private void CheckActiveTelecast()
        {
            ActiveTelecastChangedHandler handler;
            lock (_ActiveTelecastLock)
            {
                EpgChannel ch = CurrentEpgChannel;
                EpgEvent e = RunningEvent(ch, System.DateTime.UtcNow);
                if (ch == _ActiveTelecastChannel && e == _ActiveTelecast)
                    return;
                _ActiveTelecastChannel = ch;
                _ActiveTelecast = e;
                handler = _ActiveTelecastChanged;
            }
            if (handler != null)
                handler(this, new EpgDataChangedEventArgs());
        }

        private static EpgEvent RunningEvent(EpgChannel ch, System.DateTime utcNow)
        {
            if (ch == null)
                return null;
            int i = ch.Events.FindEventForTime(utcNow);
            return i >= 0 ? ch.Events[i] : null;
        }

        /// <summary>
        /// The language in which the guide's texts are read.
        /// </summary>
        public BaseTypes.LanguageID MainBaseDefaultLanguage = BaseTypes.LanguageID.Default();
    }
}
