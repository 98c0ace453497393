using System;

namespace UIC.MenuModels
{
    /// <summary>
    /// An item of a menu: its text, the picture beside it or its check mark, what a click does,
    /// and the items under it.
    /// </summary>
    public class UicMenuItem
    {
        public enum EMenuLogos { None, Record, BulletIcon, ListTV, ListRadio }

        public string Text;
        public EMenuLogos MenuLogos = EMenuLogos.None;
        public bool IsCheckable;
        public bool Checked;

        /// <summary>
        /// Null for an item that only names the menu.
        /// </summary>
        public Action Clicked;

        /// <summary>
        /// Makes the items under this one when it opens; null for none.
        /// </summary>
        public Func<UicMenuItemList> Opening;

        public UicMenuItem(string text, Action clicked)
        {
            Text = text;
            Clicked = clicked;
        }

        public void DoClick()
        {
            Clicked?.Invoke();
        }

        /// <summary>
        /// The items under this one, made now; null when it has none.
        /// </summary>
        public UicMenuItemList DoOpeningEvent()
        {
            return Opening == null ? null : Opening();
        }
    }
}
