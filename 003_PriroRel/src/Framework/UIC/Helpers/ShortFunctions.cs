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
    }
}
