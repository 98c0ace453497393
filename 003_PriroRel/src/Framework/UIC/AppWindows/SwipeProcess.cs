namespace UIC.AppWindows
{
    /// <summary>
    /// A swipe of the user's finger or pointer, from its start to its end: the handler of what
    /// the swipe does follows its moves.
    /// </summary>
    public abstract class SwipeProcess
    {
        /// <summary>
        /// The swipe goes up or down rather than sideways.
        /// </summary>
        protected bool _IsVert;

        /// <summary>
        /// The finger or pointer is at x, y (dip).
        /// </summary>
        public abstract void OnMove(float x, float y);

        /// <summary>
        /// The finger or pointer was lifted: what the swipe changed stays.
        /// </summary>
        public virtual void OnFinish()
        {
        }

        /// <summary>
        /// The swipe was taken back before its end.
        /// </summary>
        public virtual void OnCancel()
        {
        }
    }
}
