using System;

namespace UIC
{
    /// <summary>
    /// The user interface's language.
    /// </summary>
    public static class Loc
    {
        /// <summary>
        /// Raised when the user chose another language: views set their texts again.
        /// </summary>
        public static event Action OnLocalizationChanged;
    }
}
