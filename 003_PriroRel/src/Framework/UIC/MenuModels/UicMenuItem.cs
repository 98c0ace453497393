using NoPCL;

namespace UIC.MenuModels
{
    /// <summary>
    /// An item of a menu: its text, its picture or check box, and either the command it runs
    /// when chosen or the sub-menu it opens.
    /// </summary>
    public class UicMenuItem
    {
        public enum EMenuLogos { None, Record, BulletIcon, ListTV, ListRadio }

        public delegate UicMenuItemList OpeningEventHandler();

        public string Text;
        public bool IsCheckable;
        public bool Checked;
        public EMenuLogos MenuLogos = EMenuLogos.None;

        /// <summary>
        /// Run when the item is chosen.
        /// </summary>
        public SimpleEventHandler ClickEvent;

        /// <summary>
        /// Builds the item's sub-menu when it opens; null for an item without one.
        /// </summary>
        public OpeningEventHandler OpeningEvent;

        public UicMenuItem(string text, SimpleEventHandler click)
        {
            Text = text;
            ClickEvent = click;
        }

        public bool IsSubMenu { get { return OpeningEvent != null; } }

        /// <summary>
        /// The sub-menu as it is now; null for an item without one.
        /// </summary>
        public UicMenuItemList DoOpeningEvent()
        {
            return OpeningEvent != null ? OpeningEvent() : null;
        }

        public void DoClick()
        {
            if (ClickEvent != null)
                ClickEvent();
        }
    }
}
