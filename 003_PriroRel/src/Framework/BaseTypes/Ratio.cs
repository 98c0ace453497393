namespace BaseTypes
{
    /// <summary>
    /// A picture's aspect ratio X:Y; 0:0 means automatic (or not known): the picture keeps its
    /// own.
    /// </summary>
    public class Ratio
    {
        public readonly byte X;
        public readonly byte Y;

        public Ratio()
        {
        }

        public Ratio(byte x, byte y)
        {
            X = x;
            Y = y;
        }

        public static Ratio Unknow()
        {
            return new Ratio();
        }

        public bool IsAutoOrUnknow { get { return X == 0 || Y == 0; } }

        /// <summary>
        /// X/Y, e.g. 1.777 for 16:9; -1 when automatic.
        /// </summary>
        public float FloatValue { get { return IsAutoOrUnknow ? -1 : (float)X / Y; } }
    }
}
