namespace UIC.ChannelList
{
    public static class ChListLayoutCreatorParams2
    {
        /// <summary>
        /// The row layout of a native channel list: logos in a grid with several columns; the
        /// logo and name without a description; otherwise name and description, the small
        /// description where the style shows no description line.
        /// </summary>
        public static ChannelItemBaseModel.EMode SelectChannelItemLayoutMode(ChannelListViewSetNodesParams p, int columnMode)
        {
            if (columnMode > 1)
                return ChannelItemBaseModel.EMode.ManymColumns;
            if (!p.IsDescrPresent)
                return p.LogoPresent ? ChannelItemBaseModel.EMode.LogoWithCaption : ChannelItemBaseModel.EMode.WithSmallDescription;
            return p.LogoStyle == ETreeLayoutStyle.MarkPlayingWithoutDescr ? ChannelItemBaseModel.EMode.WithSmallDescription : ChannelItemBaseModel.EMode.WithUsualDescription;
        }
    }
}
