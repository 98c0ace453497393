using System;

namespace EPG.Data
{
    /// <summary>
    /// A change of the guide data.
    /// </summary>
    public class EpgDataChangedEventArgs : EventArgs
    {
    }
}
