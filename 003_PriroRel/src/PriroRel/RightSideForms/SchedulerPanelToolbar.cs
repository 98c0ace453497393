/*
 * Toolbar for the scheduler task list: the shared EPG toolbar base with only the window buttons
 * added, placed into the given stack layout. Back presses are never consumed here.
 */
using PriroRel.MyViews;
using PriroRel.UIElements;
using PriroRel.UIEpg;
using ProgSharedRes;
using System.Collections.Generic;
using Xamarin.Forms;
using UIC;
using UIC.Actions;
using UIC.AppWindows;
using UIC.Layouts;
using UIC.UIElementModels.TopButtons;
using UIC.UIElementModels;

namespace PriroRel.RightSideForms
{
	class SchedulerPanelToolbar : EpgPanelToolbarBase
	{
		SchedulerTaskListPanel _SchedulerListPanel;

		public SchedulerPanelToolbar(StackLayout view, SchedulerTaskListPanel p)
			: base(p.OwnerAppWindow)
		{
			_SchedulerListPanel = p;

            _WindowButtonsHelper = new WindowButtonsHelper();
            // An empty item list is passed because this toolbar has no buttons of its own.
            _WindowButtonsHelper.Create(new List<ITopPanelItem>(), _MyMainLayoutGroup, _ButtonBaseParams, 
                WindowButtonsHelper.EOwner.SchedulePanel, false);

			view.Children.Add(_MainLayout);
		}

		public bool OnBackPressed()
		{
			return false;
		}


	}
}
