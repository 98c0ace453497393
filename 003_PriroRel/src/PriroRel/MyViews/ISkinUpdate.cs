namespace PriroRel.MyViews
{
    /// <summary>
    /// A view that takes the skin's colours and sizes again when the skin changes.
    /// </summary>
    public interface ISkinUpdate
    {
        void ISkinUpdate_Update();
    }
}
