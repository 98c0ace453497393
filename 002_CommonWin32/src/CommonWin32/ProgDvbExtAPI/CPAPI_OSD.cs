/*
 * Wraps the native on-screen-display functions of the engine library. OSD holds window geometry
 * fields and static entry points for creating, drawing, showing and destroying OSD windows by the
 * handle that Create returns. OSDSettings sends settings to the engine by combining its own fields
 * with subtitle values from the shared settings classes. It reads settings back as a
 * "||"-separated key/value string, parses that into a new instance and caches the result in a
 * lazily filled static property.
 */
using CPC.Engines.Settings;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace CommonWin32.ProgDvbExtAPI
{
    public class OSD
    {
        public int Left;
        public int Top;
        public int Bottom;
        public int Right;
        public bool bDialog;
        public string Name;
        public int m_Transparency;
        public int m_ID;

        /// <summary>
        /// These three constants are shared with OSDSettings, so every import in this file binds to
        /// the same library with the Cdecl convention.
        /// </summary>
        internal const CharSet API_CharSet = CharSet.Auto;
        internal const CallingConvention CALL_Convention = CallingConvention.Cdecl;
        internal const string ENGINE_DLL = "ProgDvbEngine";

        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_GetMaxWindowCount", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern int GetMaxWindowCount(int grapgID);
        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_Create", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern IntPtr Create(int graphID,int left,int top,int right,int bottom,bool bDld,string Name,int tr,int ID);
        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_Destroy", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern void Destroy(IntPtr osdID);
        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_Draw", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern bool Draw2(IntPtr osdID, int with, int height,IntPtr hbmp,int leftOrMinus,int topOrMinus, bool needScale);
        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_Show", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern void Show(IntPtr osdID,bool bVisible);
        [DllImport(ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_GetOSDWindowSize", CharSet = API_CharSet, CallingConvention = CALL_Convention)]
        public static extern bool GetOSDWindowSize(ref int width, ref int height);
    }

    public class OSDSettings
    {
        public bool m_bEnabled;
        public bool m_bHdMode;
        public bool m_bHDModePossible;     // Just for information
        public bool m_bKeepOSDRatio;       // In HD mode Keep OSD Ratio
        public bool m_bGuiMode;
        public TimeSpan m_ShowTime;
        public TimeSpan m_SubtitlesDelay;

        /// <summary>
        /// Backing field for g_OptionsHelper; it stays null until the first successful read.
        /// </summary>
        private static OSDSettings g__OptionsHelper = null;

        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_FreeString", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        internal static extern void FreeString(IntPtr str);
        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_SetSettings", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        private static extern bool CPAPI_SetSettings(
            bool en, 
            bool hdMode, 
            bool keepratio, 
            bool gui, 
            bool enSubs, 
            int delay, 
            int showtime,
            uint color, uint backColor, bool bRectBackgroud, float scale,
            string fname);

        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_SetFont", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        public static extern bool CPAPI_SetFont(bool hd, IntPtr hFont);
        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_GetFont", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        public static extern IntPtr CPAPI_GetFont(bool hd);
        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_GetSettings", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        private static extern IntPtr CPAPI_GetSettings();


        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_IsSubtitleEnabled", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        public static extern int IsSubtitleEnabled2(bool checkCurrentChannel);
        [DllImport(OSD.ENGINE_DLL, EntryPoint = "CPAPI_ProgDVB_OSD_IsGuiMode", CharSet = OSD.API_CharSet, CallingConvention = OSD.CALL_Convention)]
        public static extern bool IsGuiMode();

        public static bool IsSubtitleEnabled(bool checkCurrentChannel)
        {
            // The engine reports the state as an int, and any nonzero value counts as enabled.
            return IsSubtitleEnabled2(checkCurrentChannel) != 0;
        }

        public static bool SetSettings(OSDSettings s)
        {
            // Only the enable, HD, ratio and GUI flags and the two durations come from s.
            // Durations are sent as whole milliseconds, so 1.5 s becomes 1500 and fractions of a
            // millisecond are dropped. The subtitle switch, colours, background rectangle, scale
            // and font are always taken from EnginesSettings and AVSettings.
            return CPAPI_SetSettings(s.m_bEnabled,
                s.m_bHdMode,s.m_bKeepOSDRatio,s.m_bGuiMode,
                EnginesSettings.bEnableSubtitles, (int)s.m_SubtitlesDelay.TotalMilliseconds, (int)s.m_ShowTime.TotalMilliseconds,
                AVSettings.SubtitlesColor, AVSettings.SubtitlesBackRectColorARGB, 
                AVSettings.bSubtititlesBackRect,
                AVSettings.SubtitlesScale, AVSettings.SubtitlesFont);
        }

        public static OSDSettings Get()
        {
            // The engine returns a UTF-16 string that it owns; a zero pointer means no settings,
            // and null is returned.
            IntPtr p= CPAPI_GetSettings();
            if (p == IntPtr.Zero)
                return null;
            string s = Marshal.PtrToStringUni(p);
            // The text must be copied into a managed string before the native buffer is released,
            // because reading it after FreeString would touch freed memory.
            FreeString(p);
            return Jni2Options(s);
        }

        public static OSDSettings g_OptionsHelper
        {
            get
            {
                // A null result from Get is not cached, so each later read calls the engine again
                // until a value arrives. Assigning null forces a reload on the next read.
                if (g__OptionsHelper == null)
                    g__OptionsHelper = OSDSettings.Get();
                return g__OptionsHelper;
            }
            set
            {
                g__OptionsHelper = value;
            }
        }

        /// <summary>
        /// Разбиение строки
        /// Разделитель ||
        /// </summary>
        internal static List<string> MySplit(string line)
        {
            List<string> lst = new List<string>();
            int start = 0;
            int k = 0;
            // Empty input returns an empty list. A trailing "||" adds no empty item, because k
            // then equals the length and the loop ends. Example: "ena1||hde0" gives "ena1" and
            // "hde0"; "a||||b" gives "a", "" and "b".
            while (k < line.Length)
            {
                int end = line.IndexOf("||", k);
                if (end < 0)
                    end = line.Length;
                lst.Add(line.Substring(start, end - start));
                k = end + 2;
                start = k;
            }
            return lst;
        }

        internal static int SafeToInt(string s)
        {
            int v = 0;
            // TryParse sets v to 0 when it fails, so null or text such as "abc" yields 0.
            int.TryParse(s, out v);
            return v;
        }

        /// <summary>
        /// КлючЗначение||КлючЗначение (ключ из трёх символов)
        /// </summary>
        private static OSDSettings Jni2Options(string text)
        {
            OSDSettings opt = new OSDSettings();
            if (!string.IsNullOrEmpty(text))
            {
                List<string> lst = MySplit(text);
                foreach (string l in lst)
                {
                    // Items shorter than a three-character key, including empty ones from "||||",
                    // are skipped.
                    if (l.Length < 3)
                        continue;
                    string key = l.Substring(0, 3);
                    string val = l.Substring(3);

                    // Only these five keys are read, and unknown keys are ignored. Fields without
                    // a key keep their defaults of false and TimeSpan.Zero. A flag is true only
                    // for the exact text "1", so "sht2500" gives a show time of 2.5 s.
                    switch (key)
                    {
                        case "ena":
                            opt.m_bEnabled = val == "1";
                            break;
                        case "hde":
                            opt.m_bHdMode = val == "1";
                            break;
                        case "hdp":
                            opt.m_bHDModePossible = val == "1";
                            break;
                        case "sht":
                            opt.m_ShowTime = TimeSpan.FromMilliseconds(SafeToInt(val));
                            break;
                        case "dtm":
                            opt.m_SubtitlesDelay = TimeSpan.FromMilliseconds(SafeToInt(val));
                            break;
                    }
                }

            }
            return opt;
        }


    }
}
