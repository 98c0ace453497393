using UIC.AppWindows;
using UIC.ChannelList.Search;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.UIElementModels;
using UIC.UIElementModels.TopButtons;

namespace UIC.Layouts
{
    /// <summary>
    /// A toolbar (such as the caption over the left menu): its buttons go into a group of the
    /// owner's layout, and its search panel, when it has one, takes the width it needs.
    /// </summary>
    public abstract class ToolBarLayoutBase
    {
        /// <summary>
        /// The platform's layout that shows the toolbar.
        /// </summary>
        public interface IButtonsAndSearchLayoutOwner
        {
            /// <summary>
            /// The toolbar is gone: its views leave the layout.
            /// </summary>
            void FromToolBarLayoutBaseOnDestroy();

            /// <summary>
            /// The width the toolbar can use, less horizontalPadding at its border.
            /// </summary>
            double GetWidth(out double horizontalPadding);

            void SetVisible(bool visible);
        }

        protected readonly IButtonsAndSearchLayoutOwner _Owner;
        protected readonly AppWindow OwnerAppWindow;
        public readonly TopButtonsParams ButtonBaseParams;

        /// <summary>
        /// Null when the toolbar has no search panel.
        /// </summary>
        public SearchTextPanelController SearchTextPanelController { get; protected set; }

        /// <summary>
        /// group is where the toolbar's buttons go. Owner and group are null for a toolbar that
        /// shows nothing.
        /// </summary>
        protected ToolBarLayoutBase(IButtonsAndSearchLayoutOwner owner, IGroup group, AppWindow wnd)
        {
            _Owner = owner;
            OwnerAppWindow = wnd;
            ButtonBaseParams = new TopButtonsParams(wnd);
        }

        public virtual void SetVisible(bool visible)
        {
            if (_Owner != null)
                _Owner.SetVisible(visible);
        }

        /// <summary>
        /// Fits the toolbar to the owner's width: the search text takes its part.
        /// </summary>
        public void UpdateWidthOrMode()
        {
            if (_Owner == null)
                return;
            double padding;
            double w = _Owner.GetWidth(out padding);
            if (SearchTextPanelController != null && SearchTextPanelController.Panel != null)
                SearchTextPanelController.Panel.SearchText.ApplyWidth(ref w);
        }

        /// <summary>
        /// The modes of the window's sides changed.
        /// </summary>
        public virtual void UpdateState2(ELeftSideMode left, ERightSideMode right)
        {
        }

        /// <summary>
        /// The user starts to resize the menu; the toolbar fits itself when it ends.
        /// </summary>
        public virtual void OnResizeBegin(bool fromTouch)
        {
        }

        public virtual void OnResizeEnd()
        {
            UpdateWidthOrMode();
        }

        public virtual void OnDestroy()
        {
            if (_Owner != null)
                _Owner.FromToolBarLayoutBaseOnDestroy();
        }
    }
}
