using System;
using BaseTypes;
using EPG.Data;

namespace UIC.OSD.ChannelInfo
{
    /// <summary>
    /// The texts of the channel-info panels.
    /// </summary>
    public static class ChannelInfoFunctions
    {
        /// <summary>
        /// "12. News 24"; empty without a channel.
        /// </summary>
        public static string PrepareChannelCaption(Channel ch)
        {
            return ch == null ? "" : ch.m_Number + ". " + ch.m_Caption;
        }

        public static string GetFormatStr(Channel ch)
        {
            return ch == null ? "" : CPC.Loc.g.GetString(ch.m_bRadio ? "Format_Radio" : "Format_TV");
        }

        /// <summary>
        /// Minutes left of the programme, rounded up: "25 min".
        /// </summary>
        public static string GetTimeLeftStr(EpgEvent e, DateTime utcNow)
        {
            double left = (e.UtcEndTimeAsDT - utcNow).TotalMinutes;
            return left <= 0 ? "" : (int)Math.Ceiling(left) + " " + CPC.Loc.g.GetString("Time_min");
        }

        /// <summary>
        /// How far the programme has run, 0..100: 30 minutes into a 60-minute one gives 50.
        /// </summary>
        public static int GetProgressPercent(EpgEvent e, DateTime utcNow)
        {
            double len = (e.UtcEndTimeAsDT - e.UtcTimeAsDT).TotalSeconds;
            if (len <= 0)
                return 0;
            return (int)Math.Max(0, Math.Min(100, (utcNow - e.UtcTimeAsDT).TotalSeconds * 100 / len));
        }

        /// <summary>
        /// "21:00 Film" in local time; empty without a programme.
        /// </summary>
        public static string GetStartAndNameStr(EpgEvent e)
        {
            return e == null ? "" : e.UtcTimeAsDT.ToLocalTime().ToString("HH:mm") + " " + e.Text.Name;
        }

        /// <summary>
        /// A recording's size ("12.5 MB") or, when the user chose it, its duration ("01:02:03").
        /// </summary>
        public static string GetRecordDurationOrSizeStr(BaseEngine.RecordProcessID rec)
        {
            if (!Options.bRecordSizeinBytes)
                return rec.GetStatus().m_Duration.ToString(@"hh\:mm\:ss");
            return (rec.GetStatus().m_Size / 1024.0 / 1024.0).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " MB";
        }

        /// <summary>
        /// What the user can do about an error: try the channel again.
        /// </summary>
        public static string GetErrorHintStr(string error)
        {
            return string.IsNullOrEmpty(error) ? "" : CPC.Loc.g.GetString("Hint_Check the source of the channel and try again");
        }

        /// <summary>
        /// The programmes of the channel's guide (ch null: the current channel; epg null: its
        /// guide) around the time (MinValue: now; byPlaybackTime: the playback position): the one
        /// before, the one running and the next, each null when the guide has none. The next is
        /// uncertain when it does not start as the running one ends. curString is "21:00 Film" of
        /// the running one, tmStr its time left ("25 min").
        /// </summary>
        public static void PrepareGuide(Channel ch, DateTime utcTime, EpgChannel epg, bool byPlaybackTime,
            out UICurrentEventEx prev, out UICurrentEventEx cur, out UICurrentEventEx next, out bool nextIsUncertain,
            out string curString, out string tmStr)
        {
            prev = cur = next = null;
            nextIsUncertain = false;
            curString = tmStr = "";
            if (utcTime == DateTime.MinValue)
                utcTime = byPlaybackTime ? CPC.Engines.ChannelTime.UtcNow() : DateTime.UtcNow;
            if (ch == null)
                ch = CPC.Engines.CurrentChannelStore.UI_GetCurrent_Channel();
            if (epg == null && ch != null)
                epg = EPG.EpgInstance.MainStorage.GetChannel(ch.m_ID);
            if (epg == null)
                return;
            EpgEventList list = epg.Events;
            int i = list.FindEventForTime(utcTime);
            int after = i >= 0 ? i + 1 : list.Events.FindIndex(e => e.UtcTimeAsDT > utcTime);
            int before = i >= 0 ? i - 1 : (after >= 0 ? after - 1 : list.Count - 1);
            if (before >= 0)
                prev = new UICurrentEventEx(list[before]);
            if (after >= 0 && after < list.Count)
                next = new UICurrentEventEx(list[after]);
            if (i < 0)
                return;
            cur = new UICurrentEventEx(list[i]);
            curString = GetStartAndNameStr(list[i]);
            tmStr = GetTimeLeftStr(list[i], utcTime);
            nextIsUncertain = next != null && next.Event.UtcTimeAsDT != list[i].UtcEndTimeAsDT;
        }
    }
}
