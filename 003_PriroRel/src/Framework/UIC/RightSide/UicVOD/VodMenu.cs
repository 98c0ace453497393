using UIC.MenuModels;
using VOD;

namespace UIC.RightSide.UicVOD
{
    /// <summary>
    /// The menu of a video-on-demand item.
    /// </summary>
    public static class VodMenu
    {
        public interface IVodContextMenuOwner
        {
            VodNode IVodContextMenuOwner_GetCurrentItem();
        }

        public enum EMenuType { RightMenu }

        /// <summary>
        /// Adds the item's commands to list. The TV engine plays channels only, no video on
        /// demand, so an item has no command and nothing is added.
        /// </summary>
        public static void Create(UicMenuItemList list, bool bContextMenu, IVodContextMenuOwner owner, EMenuType type, VodNode item)
        {
        }
    }
}
