using PriroRel.UIElements;
using UIC;
using UIC.AppWindows;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;
using Xamarin.Forms;

namespace PriroRel.FtvAppWindows.AppHeaderTopMenu
{
    /// <summary>
    /// The header's back button: it shows while the left side shows a page or the right side is
    /// away from the TV, and a tap closes the page, or else goes back to the TV.
    /// </summary>
    class TopButtonBackButton : TopButtonBase, IBackButton
    {
        /// <param name="useButtonRightShift">A gap parts the button from the items at its
        /// right.</param>
        public TopButtonBackButton(IGroup group, TopButtonsParams p, bool useButtonRightShift) : base(group, p, "back")
        {
            if (useButtonRightShift)
                Margin = new Thickness(0, 0, Dimentions.ButtonsDiv, 0);
            OnUpdateVisible(OwnerAppWindow.LeftSideManager.LeftSideMode, OwnerAppWindow.RightSideManager.RightSideMode);
        }

        protected override bool IsNeedVisible(ELeftSideMode left, ERightSideMode right)
        {
            return left != ELeftSideMode.None || (right != ERightSideMode.TvPanel && right != ERightSideMode.None);
        }

        protected override void OnClick()
        {
            ELeftSideMode left = OwnerAppWindow.LeftSideManager.LeftSideMode;
            ERightSideMode right = OwnerAppWindow.RightSideManager.RightSideMode;
            if (left != ELeftSideMode.None)
                OwnerAppWindow.IUIMainApi_SwitchMode(ELeftSideMode.None, right, null);
            else if (right != ERightSideMode.TvPanel && right != ERightSideMode.None)
                OwnerAppWindow.IUIMainApi_SwitchMode(left, ERightSideMode.TvPanel, null);
        }

        public void FocusToBackButton()
        {
            FocusManagerForms.DoRequestFocus(OwnerAppWindow, this);
        }
    }
}
