using System;
using System.Collections.Generic;
using CPC.PlatformDepended;

namespace CPC.Loc
{
    /// <summary>
    /// The program's texts by id. The platform's localization gives a file of "id=text" lines
    /// for the user's language ("lng_xx"); an id it lacks shows as its English text, the part
    /// after the first '_' ("Button_Try again" shows "Try again").
    /// </summary>
    public static class g
    {
        public static ILocalization _m;
        static Dictionary<string, string> _Texts;

        public static string GetString(string id)
        {
            if (_Texts == null)
                _Texts = Load();
            string s;
            if (_Texts.TryGetValue(id, out s))
                return s;
            int i = id.IndexOf('_');
            return i >= 0 ? id.Substring(i + 1) : id;
        }

        static Dictionary<string, string> Load()
        {
            var res = new Dictionary<string, string>();
            string file = _m == null ? null : _m.ReadLocalizationText("lng_" + _m.Get2CharsIDOfLocalization());
            if (file != null)
                foreach (var line in file.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int i = line.IndexOf('=');
                    if (i > 0)
                        res[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            return res;
        }
    }
}
