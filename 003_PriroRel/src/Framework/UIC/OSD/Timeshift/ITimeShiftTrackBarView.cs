namespace UIC.OSD.Timeshift
{
    /// <summary>
    /// The bar that shows a TimeShiftTrackBarModel.
    /// </summary>
    public interface ITimeShiftTrackBarView
    {
        void InvalidateFromModel();
        void OnDestroy();
    }
}
