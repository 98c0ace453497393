namespace PriroRel.RightSideForms.Equalizer
{
    /// <summary>
    /// What the equalizer's views ask of the equalizer panel that owns them.
    /// </summary>
    interface IEqualizerIternalApi
    {
        /// <summary>
        /// The focus leaves the bands at their first (isLast false) or last band.
        /// </summary>
        void IEqualizerIternalApi_FocusFromBands(bool isLast);

        /// <summary>
        /// The user moved the band: the engine's equalizer takes the value.
        /// </summary>
        void IEqualizerIternalApi_SetEqualizervalue(short index, short value);

        /// <summary>
        /// After the engine took a band the user moved: the bands become the user preset.
        /// </summary>
        void IEqualizerIternalApi_OnBandValueChange(short index);
    }
}
