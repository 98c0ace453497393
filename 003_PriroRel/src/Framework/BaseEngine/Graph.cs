using System;

namespace BaseEngine
{
    /// <summary>
    /// The playback graph of the TV engine. Its audio processor reports the spectrum of the sound
    /// it plays as band levels from 0 to 1, low bands first.
    /// </summary>
    public static class Graph
    {
        /// <summary>
        /// Band levels of the last audio block, set by the engine as it plays; null while it
        /// reports nothing.
        /// </summary>
        public static float[] ApSpecterBands;

        /// <summary>
        /// Levels of numbars bars from 0 to maxlevel; each bar takes the loudest of the bands it
        /// covers. For example 8 bands on 4 bars give bands 0-1, 2-3, 4-5 and 6-7.
        /// </summary>
        public static int[] ApSpecterGetValues(int numbars, int maxlevel)
        {
            float[] bands = ApSpecterBands;
            if (bands == null || bands.Length == 0 || numbars <= 0)
                return null;

            int[] values = new int[numbars];
            for (int i = 0; i < numbars; i++)
            {
                int first = i * bands.Length / numbars;
                int last = Math.Max(first + 1, (i + 1) * bands.Length / numbars);
                float level = 0;
                for (int b = first; b < last; b++)
                    level = Math.Max(level, bands[b]);
                values[i] = (int)Math.Round(Math.Min(1, level) * maxlevel);
            }
            return values;
        }
    }
}
