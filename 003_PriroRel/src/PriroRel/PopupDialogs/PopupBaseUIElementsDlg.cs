using PriroRel.LeftSideForms;
using PriroRel.MyViews;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using Xamarin.Forms;

namespace PriroRel.PopupDialogs
{
    /// <summary>
    /// A page of the left side (the dialog model DlgPanelsFactory makes for a mode) shown as a
    /// popup in the middle of the window: its caption, its elements and its buttons. A button the
    /// page does not handle goes back through the window, which closes the popup on top.
    /// </summary>
    public class PopupBaseUIElementsDlg : PopupBaseDialog
    {
        UICLeftMenuFormsWrapper _Wrapper;

        public PopupBaseUIElementsDlg(AppWindow wnd)
            : base(wnd)
        {
        }

        public void Show(ELeftSideMode id, DlgPanelInitParams p)
        {
            _Wrapper = new UICLeftMenuFormsWrapper(p, id, false, OwnerAppWindow);
            View buttons = null;
            View page = _Wrapper.CreateView(null, null, ref buttons);

            var stack = new StackLayout { Spacing = 0, WidthRequest = ListWidth };
            string caption = _Wrapper.Model != null ? _Wrapper.Model.GetCaption() : null;
            if (!string.IsNullOrEmpty(caption))
            {
                stack.Children.Add(new CaptionLabel
                {
                    Text = caption,
                    Margin = new Thickness(Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements)
                });
            }
            stack.Children.Add(page);
            if (buttons != null)
                stack.Children.Add(buttons);

            if (ShowPopup(stack, null))
                _Wrapper.TryAfterRealAddView();
        }

        public override void Close()
        {
            if (bDisappearing || _Wrapper == null)
            {
                base.Close();
                return;
            }
            _Wrapper.OnBeforeDestroy();
            base.Close();
            _Wrapper.OnDestroy();
        }
    }
}
