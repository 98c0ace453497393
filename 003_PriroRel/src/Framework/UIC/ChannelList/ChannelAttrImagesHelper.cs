using System.Collections.Generic;
using CPC.Engines;

namespace UIC.ChannelList
{
    /// <summary>
    /// What a channel's attribute icons show.
    /// </summary>
    public enum EChannelAttr { None, Record, Radio }

    /// <summary>
    /// A channel's attributes in the order of their icons: its recording (while the channel
    /// playing is recorded), then Radio; only the layouts with an icon column show them.
    /// </summary>
    public class ChannelAttrImagesHelper
    {
        public EChannelAttr GetAttrImg(int index, ChList.Node node, ChannelItemBaseModel.EMode layoutStyle)
        {
            if (node == null || node.Channel == null)
                return EChannelAttr.None;
            if (layoutStyle != ChannelItemBaseModel.EMode.Channels && layoutStyle != ChannelItemBaseModel.EMode.ChannelListFromMenu
                && layoutStyle != ChannelItemBaseModel.EMode.Extension && layoutStyle != ChannelItemBaseModel.EMode.ExtensionWithAttributeImagesPage)
                return EChannelAttr.None;
            var attrs = new List<EChannelAttr>();
            if (CurrentChannelStore.UI_GetCurrent_Channel() == node.Channel && Main.GetCurrentGraph().IsAnyRecordingInGraph() != null)
                attrs.Add(EChannelAttr.Record);
            if (node.bRadio)
                attrs.Add(EChannelAttr.Radio);
            return index >= 0 && index < attrs.Count ? attrs[index] : EChannelAttr.None;
        }
    }
}
