using System;

namespace UIC.MenuModels
{
    /// <summary>
    /// An item of a menu. An item with a submenu makes it when it opens (Opening); the others
    /// run Clicked.
    /// </summary>
    public class UicMenuItem
    {
        public enum EMenuLogos { None, Record, BulletIcon, ListTV, ListRadio }

        public string Text;
        public EMenuLogos MenuLogos;
        public Func<UicMenuItemList> Opening;
        public Action Clicked;

        public UicMenuItem(string text, EMenuLogos logo = EMenuLogos.None)
        {
            Text = text;
            MenuLogos = logo;
        }

        /// <summary>
        /// The item's submenu, made now; null for an item without one.
        /// </summary>
        public UicMenuItemList DoOpeningEvent()
        {
            return Opening == null ? null : Opening();
        }

        public void DoClick()
        {
            Clicked?.Invoke();
        }
    }
}
