namespace UIC.PlatformDepended
{
    /// <summary>
    /// Sounds of the user interface; the navigation sounds are the click unless a platform has its own.
    /// </summary>
    public abstract class IUiSounds
    {
        public abstract void PlayClick();
        public abstract void PlayError();

        public virtual void PlayLeft() { PlayClick(); }
        public virtual void PlayRight() { PlayClick(); }
        public virtual void PlayUp() { PlayClick(); }
        public virtual void PlayDown() { PlayClick(); }
    }
}
