using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UIC.Helpers
{
    public static class ShortFunctions
    {
        /// <summary>
        /// Plays the current channel again, after an error.
        /// </summary>
        public static void DoTryChannelAgain()
        {
            CPC.Engines.Main.PlayChannel(CPC.Engines.CurrentChannelStore.UI_GetCurrent_Channel());
        }

        /// <summary>
        /// Takes new spectrum levels (0..maxlevel, in dip): keeps them in lastValues and their
        /// heights in pixels, capped at maxlevel, in scaledValues. Returns whether any level
        /// changed.
        /// </summary>
        public static bool UpdateSpectrumValues(int[] lastValues, double[] scaledValues, int[] values, int maxlevel)
        {
            bool changed = false;
            for (int i = 0; i < values.Length; i++)
            {
                int v = values[i] > maxlevel ? maxlevel : values[i];
                if (lastValues[i] != v)
                {
                    lastValues[i] = v;
                    changed = true;
                }
                scaledValues[i] = DisplayState.DipToPixels(v);
            }
            return changed;
        }

        /// <summary>
        /// The classes whose public static fields and properties (with get and set) are the saved
        /// settings, each in the ini section of its name; a field marked NonSerialized is not saved.
        /// </summary>
        static readonly Type[] SettingsClasses = { typeof(Options), typeof(CPC.UIOptions), typeof(CPC.Engines.Settings.CpcEnginesOptions), typeof(OptionsElements.TopMostOptions) };

        class Setting
        {
            public string Name;
            public Type Type;
            public Func<object> Get;
            public Action<object> Set;
        }

        static IEnumerable<Setting> SettingsOf(Type t)
        {
            var fields = t.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && IsSettingType(f.FieldType))
                .Select(f => new Setting { Name = f.Name, Type = f.FieldType, Get = () => f.GetValue(null), Set = v => f.SetValue(null, v) });
            var props = t.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.GetSetMethod() != null && p.GetGetMethod() != null && IsSettingType(p.PropertyType))
                .Select(p => new Setting { Name = p.Name, Type = p.PropertyType, Get = () => p.GetValue(null), Set = v => p.SetValue(null, v) });
            // Properties first: a property's setter may set a field (keeping the equalizer's user
            // values chooses the user preset), and the field's own saved value then wins.
            return props.Concat(fields);
        }

        static bool IsSettingType(Type t)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                t = t.GetGenericArguments()[0];
            return t.IsPrimitive || t.IsEnum || t == typeof(string);
        }

        static bool _bSettingsLoaded;

        /// <summary>
        /// Reads the settings from CPC.UIOptions.Ini; a setting the file lacks or can't be read
        /// keeps its value. With bOnlyIfNotLoaded nothing is read once the settings were loaded.
        /// </summary>
        public static void LoadAllSettings(bool bOnlyIfNotLoaded)
        {
            if (bOnlyIfNotLoaded && _bSettingsLoaded)
                return;
            _bSettingsLoaded = true;
            var ini = CPC.UIOptions.Ini;
            foreach (Type t in SettingsClasses)
                foreach (Setting s in SettingsOf(t))
                {
                    string v = ini.ReadString(t.Name, s.Name, null);
                    if (v == null)
                        continue;
                    try
                    {
                        s.Set(ParseSetting(v, s.Type));
                    }
                    catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                    {
                        CPC.UILog.Log("Setting " + t.Name + "." + s.Name + ": " + e.Message);
                    }
                }
        }

        /// <summary>
        /// Writes every setting to CPC.UIOptions.Ini and saves the file.
        /// </summary>
        public static void SaveAllSettings()
        {
            var ini = CPC.UIOptions.Ini;
            foreach (Type t in SettingsClasses)
                foreach (Setting s in SettingsOf(t))
                    ini.WriteString(t.Name, s.Name, FormatSetting(s.Get()));
            ini.Save();
        }

        /// <summary>
        /// Lists are kept as their items joined by ','.
        /// </summary>
        static string FormatSetting(object v)
        {
            var list = v as IList;
            if (list != null)
                return string.Join(",", list.Cast<object>().Select(FormatSetting));
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static object ParseSetting(string s, Type t)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (string item in s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    list.Add(ParseSetting(item, t.GetGenericArguments()[0]));
                return list;
            }
            if (t.IsEnum)
                return Enum.Parse(t, s, true);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }
}
