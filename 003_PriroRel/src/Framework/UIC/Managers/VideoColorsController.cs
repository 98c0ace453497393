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
        static readonly ColorParameter _Contrast = new ColorParameter("Contrast", () => CpcEnginesOptions.Contrast, v => CpcEnginesOptions.Contrast = v);
        static readonly ColorParameter _Saturation = new ColorParameter("Saturation", () => CpcEnginesOptions.Saturation, v => CpcEnginesOptions.Saturation = v);
        static readonly ColorParameter _Hue = new ColorParameter("Hue", () => CpcEnginesOptions.Hue, v => CpcEnginesOptions.Hue = v);
        static readonly List<ColorParameter> _All = new List<ColorParameter> { _Brightness, _Contrast, _Saturation, _Hue };

        public static ColorParameter GetBrightnessColorParameter()
        {
            return _Brightness;
        }

        public static ColorParameter GetContrastColorParameter()
        {
            return _Contrast;
        }

        public static ColorParameter GetSaturationColorParameter()
        {
            return _Saturation;
        }

        public static ColorParameter GetHueColorParameter()
        {
            return _Hue;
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

        /// <summary>
        /// A value as the player's (VLC's adjust value): 0..100 gives 0..2, and the default 50
        /// gives 1, which leaves the picture as it is.
        /// </summary>
        public static float ToFloat(int v)
        {
            return 2f * v / Max;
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
