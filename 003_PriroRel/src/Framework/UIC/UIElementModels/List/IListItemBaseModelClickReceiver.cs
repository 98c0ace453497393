namespace UIC.UIElementModels.List
{
    /// <summary>
    /// Takes the clicks on a list's items.
    /// </summary>
    public interface IListItemBaseModelClickReceiver
    {
        void OnItemClickFromItem(ListItemBaseModel item, EClickSource source);
    }
}
