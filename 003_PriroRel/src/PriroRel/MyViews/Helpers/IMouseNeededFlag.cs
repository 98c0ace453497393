namespace PriroRel.MyViews.Helpers
{
    /// <summary>
    /// A view that wants the mouse for itself (a slider), so pressing it does not drag the window.
    /// </summary>
    interface IMouseNeededFlag
    {
        bool IMouseNeededFlag_IsNeed();
    }
}
