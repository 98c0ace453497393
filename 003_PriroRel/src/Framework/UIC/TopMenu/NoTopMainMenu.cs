namespace UIC.TopMenu
{
    /// <summary>
    /// The main menu of a window without a header: it has nothing to show.
    /// </summary>
    public class NoTopMainMenu : UicTopMainMenu
    {
        public NoTopMainMenu() : base(null)
        {
        }

        public override void OnMouseMove(double y)
        {
        }

        public override void RefreshMainMenu()
        {
        }

        public override void SetVisible(bool visible)
        {
        }

        public override bool IsSomeSubMenusOpened()
        {
            return false;
        }
    }
}
