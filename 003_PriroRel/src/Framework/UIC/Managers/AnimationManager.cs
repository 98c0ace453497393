namespace UIC.Managers
{
    /// <summary>
    /// How panels appear and go: the platform's subclass animates their views.
    /// </summary>
    public abstract class AnimationManager
    {
        public enum EDirection { Horizontial }

        public enum EAction { Show, Hide }

        /// <summary>
        /// None changes at once; Alpha fades; SlowSafe slides along the direction, slowly.
        /// </summary>
        public enum EEffect { None, Alpha, SlowSafe }
    }
}
