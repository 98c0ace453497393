using System;

namespace UIC
{
    /// <summary>
    /// The language of the user interface.
    /// </summary>
    public static class Loc
    {
        /// <summary>
        /// Raised after the user chose another language: the views show their texts again.
        /// </summary>
        public static event Action OnLocalizationChanged;

        public static void RaiseLocalizationChanged()
        {
            OnLocalizationChanged?.Invoke();
        }
    }
}
