using UIC.ChannelList;
using UIC.RightSide.UicEpg;

namespace UIC.UIElementModels
{
    /// <summary>
    /// Makes the platform's views of the framework's list models.
    /// </summary>
    public interface IUIElementsFactory
    {
        IEpgListView CreateEpgListView(EpgListModel model, bool forceShowDescription);

        /// <summary>
        /// The view object to place in a layout; the view hands the model its list through
        /// ChannelListModel.SetView once it has one.
        /// </summary>
        object CreateChannelListView(ChannelListModel model);
    }
}
