using UIC.UIElementModels.List;

namespace PriroRel.MyViews
{
    /// <summary>
    /// An item of one of the program's own lists.
    /// </summary>
    public abstract class FTVListItemModelBase : ListItemBaseModel
    {
        protected FTVListItemModelBase(ListStateAndBackground own, IListItemBaseModelClickReceiver cr) : base(own, cr)
        {
        }
    }
}
