namespace UIC.LifeCycle
{
    /// <summary>
    /// The life of the application's main window as the host reports it; the loader sets _m.
    /// </summary>
    public abstract class MainLifeCycle
    {
        public static MainLifeCycle _m;

        public enum EState { None, Created, Started, Resumed }

        public EState State { get; protected set; }

        /// <summary>
        /// The main window is being built; bFirstTime when the process builds it for the first time.
        /// </summary>
        public virtual void OnCreate(bool bFirstTime)
        {
            State = EState.Created;
        }
    }
}
