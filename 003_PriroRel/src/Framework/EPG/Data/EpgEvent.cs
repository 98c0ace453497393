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
    }
}
