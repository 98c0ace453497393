using System;
using System.Collections.Generic;
using CPC.Engines.Settings;

namespace UIC.Managers
{
    /// <summary>
    /// The picture's colour parameters (brightness, contrast, saturation, hue) over the engine
    /// settings, 0..100 in steps of 5; the player listens to OnChanged and applies them.
    /// </summary>
    public static class VideoColorsController
    {
        public const int Min = 0, Max = 100, Default = 50, Step = 5;

        public class ColorParameter
        {
            readonly string _CaptionID;
            public string Caption { get { return CPC.Loc.g.GetString(_CaptionID); } }
            readonly Func<int> _Get;
            readonly Action<int> _Set;
            public event Action OnChanged;

            public ColorParameter(string captionID, Func<int> get, Action<int> set)
            {
                _CaptionID = captionID;
                _Get = get;
                _Set = set;
            }

            public int GetValue()
            {
                return _Get();
            }

            /// <summary>
            /// Values outside Min..Max are brought to the nearest end.
            /// </summary>
            public void SetValue(int v)
            {
                v = Math.Max(Min, Math.Min(Max, v));
                if (v == _Get())
                    return;
                _Set(v);
                OnChanged?.Invoke();
            }

            public void DoIncStep() { SetValue(GetValue() + Step); }
            public void DoDecStep() { SetValue(GetValue() - Step); }
            public void Reset() { SetValue(Default); }

            /// <summary>
            /// Tells the listeners the value again, so that a new picture takes it.
            /// </summary>
            internal void Apply()
            {
                OnChanged?.Invoke();
            }
        }

        static readonly ColorParameter _Brightness = new ColorParameter("Brightness", () => CpcEnginesOptions.Brightness, v => CpcEnginesOptions.Brightness = v);
        static readonly List<ColorParameter> _All = new List<ColorParameter>
        {
            _Brightness,
            new ColorParameter("Contrast", () => CpcEnginesOptions.Contrast, v => CpcEnginesOptions.Contrast = v),
            new ColorParameter("Saturation", () => CpcEnginesOptions.Saturation, v => CpcEnginesOptions.Saturation = v),
            new ColorParameter("Hue", () => CpcEnginesOptions.Hue, v => CpcEnginesOptions.Hue = v),
        };

        public static ColorParameter GetBrightnessColorParameter()
        {
            return _Brightness;
        }

        public static List<ColorParameter> GetAllColorParameters()
        {
            return new List<ColorParameter>(_All);
        }

        /// <summary>
        /// A slider's fraction 0..1 as a value: 0.5 gives 50.
        /// </summary>
        public static int FromFloat(float f)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, f)) * Max);
        }

        public static float ToFloat(int v)
        {
            return (float)v / Max;
        }

        /// <summary>
        /// The saved colour settings go to the graph's picture: each parameter tells its
        /// listeners its value.
        /// </summary>
        public static void SetupColorParameters(BaseEngine.GraphID graphID)
        {
            foreach (ColorParameter p in _All)
                p.Apply();
        }
    }
}
