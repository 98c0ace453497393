using System;
using BaseTypes;

namespace EPG.Data
{
    /// <summary>
    /// One programme of the guide.
    /// </summary>
    public class EpgEvent
    {
        public DateTime UtcTimeAsDT;
        public DateTime UtcEndTimeAsDT;
        public EpgEventText Text;

        /// <summary>
        /// The guide has one language, so that text whatever the language asked for.
        /// </summary>
        public EpgEventText GetDefaultEpgText(LanguageID language)
        {
            return Text;
        }

        /// <summary>
        /// Set on a row that stands for a day's header in a flat list of programmes; its name is
        /// the header's text.
        /// </summary>
        public bool IsFakeEventForDayHeader;

        public static EpgEvent CreateFakeEventForDayHeader(string caption)
        {
            return new EpgEvent { IsFakeEventForDayHeader = true, Text = new EpgEventText { Name = caption, Description = "" } };
        }
    }
}
