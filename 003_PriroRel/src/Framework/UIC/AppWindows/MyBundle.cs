namespace UIC.AppWindows
{
    /// <summary>
    /// Named values a panel saves to be built again in the same state.
    /// </summary>
    public abstract class MyBundle
    {
        public abstract void PutString(string name, string value);
        public abstract string GetString(string name, string defValue);
        public abstract void PutBoolean(string name, bool value);
        public abstract bool GetBoolean(string name, bool defValue);
        public abstract void PutInt(string name, int value);
        public abstract int GetInt(string name, int defValue);
    }
}
