/*
 * Right-side panel that shows the scheduler task list below a caption toolbar. CreateView builds
 * the toolbar and the list, routes the list's key events to this panel and subscribes the list to
 * the scheduler's update event. AfterCreatePanel fills the list once, and OnBeforeDestroyView
 * unsubscribes before releasing the list and the toolbar layout. Left and right keys move focus to
 * the menu, depending on which side the menu is on.
 */
using UIC.AppWindows;
using UIC.RightSide;
using UIC.UIElementModels;
using Xamarin.Forms;
using PriroRel.LeftSideForms.CaptionForms;
using ProgSharedRes;

namespace PriroRel.RightSideForms
{
    class SchedulerTaskListPanel : BaseRightSideUiFragmentForms, IUIKeyEvent
    {
        StackLayout _MainLayout = new StackLayout();
        SchedulerListView _SchedulerListView;

        LeftSideCaptionForms _Toolbar;
        StackLayout _ToolBarLayout = new StackLayout();

        public SchedulerTaskListPanel(AppWindow wnd) : base(wnd)
        {
        }

        /// <summary>
        /// Back handling is delegated to the toolbar; before CreateView there is no toolbar, so
        /// back is not handled.
        /// </summary>
        public override bool OnBackPressed(UIC.AppWindows.EBackType bt, bool isHardwareKey)
        {
            if (_Toolbar == null)
                return false;

            return _Toolbar.OnBackPressed();
        }

        /// <summary>
        /// Always handled, with an unknown-mode result that carries the current channel parameters.
        /// </summary>
        public override bool OnMenuButton(UIC.LeftSide.MenuEventParams menuEventParams, ref UIC.LeftSide.MenuListResult result)
        {
            result = new UIC.LeftSide.MenuListResult(UIC.MenuModels.EMenuMode.eUnknown);
            result.TrySetCurrentChannelParams(OwnerAppWindow);

            if (OwnerAppWindow.ChannelListState.CurrentNode != null)
            {
                var v = OwnerAppWindow.ChannelListState.CurrentNode.Type;
            }
            return true;
        }

        public override View CreateView(MyBundle state)
        {

            _MainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            _MainLayout.Children.Add(_ToolBarLayout);

            // The toolbar is built inside _ToolBarLayout, which was added first so it sits above
            // the list.
            _Toolbar = new LeftSideCaptionForms(_ToolBarLayout, OwnerAppWindow, false, false, UIC.RightSide.ERightSideMode.eSchedulerTaskList);


            _SchedulerListView = new SchedulerListView(OwnerAppWindow);

            View view = _SchedulerListView.OnCreate(true, null);
            view.VerticalOptions = LayoutOptions.FillAndExpand;
            view.VerticalOptions = LayoutOptions.FillAndExpand;
            _MainLayout.Children.Add(view);
            // The list's key events are sent to the IUIKeyEvent methods below.
            _SchedulerListView._ListView.UIKeyEvent = this;

            // A static event keeps a reference to the list's handler until it is removed, which
            // OnBeforeDestroyView does.
            CPC.Scheduler.SchedulerProcessor.OnUpdateSchedulerList += _SchedulerListView.OnUpdateList;
            return _MainLayout;
        }
        public override void AfterCreatePanel()
        {
            // First fill; the null sender and args are not read by OnUpdateList.
            _SchedulerListView.OnUpdateList(null, null);
            base.AfterCreatePanel();
        }

        public override void OnBeforeDestroyView()
        {
            // Unsubscribes first so that no new refresh is queued once the list view is cleared.
            CPC.Scheduler.SchedulerProcessor.OnUpdateSchedulerList -= _SchedulerListView.OnUpdateList;
            _SchedulerListView.OnBeforeDestoryView();

            if (_Toolbar != null)
            {
                _Toolbar.Layout.OnDestroy();
            }

        }

        public override void OnAfterDestroyView()
        {
            if (_MainLayout != null)
            {
                _MainLayout = null;
            }
        }

        /// <summary>
        /// Channel-info and EPG day clicks are swallowed here; every other command is reported as
        /// not handled.
        /// </summary>
        public override bool SendSimpleCommand(EUICSimpleCommands cmd)
        {
            switch (cmd)
            {
                case EUICSimpleCommands.eChannelInfoCommandsClick:
                    return true;
                case EUICSimpleCommands.eEpgDayClick:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Focus goes to the menu only when the menu is on the right; OnLeft does the opposite.
        /// </summary>
        public void IUIKeyEvent_OnRight()
        {
            if (UIC.Options.RightMenuMode)
                OwnerAppWindow.IUIMainApi_SendSimpleCommand(EUICSimpleCommands.eSetFocusMenu);
        }

        public void IUIKeyEvent_OnLeft()
        {
            if (!UIC.Options.RightMenuMode)
                OwnerAppWindow.IUIMainApi_SendSimpleCommand(EUICSimpleCommands.eSetFocusMenu);
        }


        public void IUIKeyEvent_OnFocus()
        {
        }
    }
}
