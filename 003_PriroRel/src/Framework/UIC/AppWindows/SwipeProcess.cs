namespace UIC.AppWindows
{
    /// <summary>
    /// What a swipe over the window does, from the moment it is recognised: each move, then the
    /// end or the cancel.
    /// </summary>
    public abstract class SwipeProcess
    {
        /// <summary>
        /// The swipe is up or down, not sideways.
        /// </summary>
        protected bool _IsVert;

        public abstract void OnMove(float x, float y);

        public virtual void OnFinish()
        {
        }

        public virtual void OnCancel()
        {
        }
    }
}
