using UIC.Actions.Items;

namespace UIC.OSD
{
    /// <summary>
    /// Geometry of the OSD gauges.
    /// </summary>
    public static class OsdHelperFunctions
    {
        /// <summary>
        /// The gauge bar takes the middle half of the height and the full width, one pixel inside
        /// for its frame. For example 200 x 40 gives 1,10 .. 199,30.
        /// </summary>
        public static void CalcRect(int width, int height, out float x1, out float y1, out float x2, out float y2)
        {
            x1 = 1;
            y1 = height / 4f;
            x2 = width - 1;
            y2 = height - height / 4f;
        }

        /// <summary>
        /// X of a zoom value on the bar, from ZoomMin at the left edge to ZoomMax at the right.
        /// </summary>
        public static float CalcPosition(float x1, float y1, float x2, float y2, float zoom)
        {
            return x1 + (x2 - x1) * (zoom - ZoomIn.ZoomMin) / (ZoomIn.ZoomMax - ZoomIn.ZoomMin);
        }
    }
}
