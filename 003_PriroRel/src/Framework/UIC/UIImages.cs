using UIC.ChannelList;

namespace UIC
{
    /// <summary>
    /// The program's images by what they show.
    /// </summary>
    public static class UIImages
    {
        /// <summary>
        /// The image ID of a channel attribute's icon; null for none.
        /// </summary>
        public static string GetAttrUIImage(EChannelAttr attr)
        {
            switch (attr)
            {
                case EChannelAttr.Record:
                    return "toolbar_record";
                case EChannelAttr.Radio:
                    return "list_radio";
            }
            return null;
        }
    }
}
