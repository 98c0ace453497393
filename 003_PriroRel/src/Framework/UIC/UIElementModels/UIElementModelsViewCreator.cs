using System;
using ProgSharedRes;
using UIC.DialogPanels;
using Xamarin.Forms;

namespace UIC.UIElementModels
{
    /// <summary>
    /// Makes the views of a page's elements, one below the other in the page's group: texts and
    /// lines the user taps. The page's owner shows the buttons under the page and moves the focus.
    /// </summary>
    public class UIElementModelsViewCreator
    {
        public interface IButtonsControl
        {
            void SetButtonVisible(ELeftSideDialogButton btn, bool visible);
            void SetButtonText(ELeftSideDialogButton btn, string text);
        }

        public interface ILeftMenuPageOwnerApi
        {
            void ILeftMenuPageOwnerApi_SetFocus(int index);

            /// <summary>
            /// An element was shown or hidden: the keys move over the visible ones.
            /// </summary>
            void ILeftMenuPageOwnerApi_UpdateAfterVisibleChange();

            /// <summary>
            /// Puts the page's buttons into panel instead of under the page.
            /// </summary>
            void ILeftMenuPageOwnerApi_AddButtonsTo(BaseDlgPanel context, IGroup panel);
        }

        /// <summary>
        /// The platform's views of the lists; set at start.
        /// </summary>
        public static IUIElementsFactory Factory;

        public readonly IGroup Parent;
        public readonly IButtonsControl Buttons;
        private readonly ILeftMenuPageOwnerApi _Owner;

        public UIElementModelsViewCreator(IGroup parent, IButtonsControl buttons, ILeftMenuPageOwnerApi owner)
        {
            Parent = parent;
            Buttons = buttons;
            _Owner = owner;
        }

        public Label AddText(string text)
        {
            var l = new Label
            {
                Text = text,
                TextColor = MyColors.MainColor,
                FontSize = Dimentions.Font_Medium,
                Margin = new Thickness(Dimentions.LeftRightBorder, Dimentions.VerticalDivForElements),
            };
            Parent.AddChild(l);
            return l;
        }

        /// <summary>
        /// A line that runs onClick when tapped; it takes the focus, so OK runs it too.
        /// </summary>
        public Label AddButton(string text, Action onClick)
        {
            var l = AddText(text);
            l.TextColor = MyColors.SecondColor;
            l.IsTabStop = true;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => onClick();
            l.GestureRecognizers.Add(tap);
            return l;
        }

        public void SetVisible(View view, bool visible)
        {
            view.IsVisible = visible;
            _Owner.ILeftMenuPageOwnerApi_UpdateAfterVisibleChange();
        }

        public void AddButtonsTo(BaseDlgPanel context, IGroup panel)
        {
            _Owner.ILeftMenuPageOwnerApi_AddButtonsTo(context, panel);
        }
    }
}
