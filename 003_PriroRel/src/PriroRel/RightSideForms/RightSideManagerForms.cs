/*
 * Builds and swaps the right-side panel for a requested mode. CreateAndSetPanel tears down the
 * current fragment inside a batch on the OSD parent panel, asks CreateBasePanel for the new
 * fragment, builds its view from the saved instance state and then clears that state, so the state
 * is used once. AfterCreatePanel runs on the new view's first SizeChanged, after layout has given
 * it a size.
 */
using BaseTypes;
using PriroRel.ChannelsRelations;
using System;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.Managers;
using UIC.RightSide;
using Xamarin.Forms;
using static UIC.RightSide.RightSideManager;

namespace PriroRel.RightSideForms
{
	public class RightSideManagerForms : RightSideManager
	{
		public UicRightSideUiFragment UiFragment { get { return _UiFragment; } }

		public RightSideManagerForms(AppWindow uicWindows) : base(uicWindows)
		{

		}

		/// <summary>
		/// Maps a mode to a new fragment. It returns null for None, for unknown modes, and for
		/// ExtWidthAdditionPanel when the display does not allow it or is in portrait. A null
		/// result leaves the right side empty.
		/// </summary>
		protected virtual UicRightSideUiFragment CreateBasePanel(ERightSideMode mode, DlgPanelInitParams imps)
		{
			switch (mode)
			{
				case ERightSideMode.VsPanel: 				
					return new TeletextVideoPanelForms(OwnerAppWindow);
				
				case ERightSideMode.VsAdditionPanel:
					return new SmallestInfoForAndroidPiPForms(OwnerAppWindow);
				
				case ERightSideMode.Epg: 					
					return new PriroRel.UIEpg.EpgListPanel(OwnerAppWindow);
				
				case ERightSideMode.ProgDvbUIC_ChannelRelations:
					return new ChannelsRelationsPanel(OwnerAppWindow, imps);
				
				case ERightSideMode.ProgDvb_TaskManager:
					return new SchedulerTaskListPanel(OwnerAppWindow);
				
				case ERightSideMode.RadioPanel:
					return new RadioContentPanel(OwnerAppWindow);
				
				// The radio addition mode gets the same panel type as RadioPanel.
				case ERightSideMode.RadioAdditionPanel:
					return new RadioContentPanel(OwnerAppWindow);
				
				case ERightSideMode.TvPanel:
					return new TvContentPanel(OwnerAppWindow);				

				case ERightSideMode.MediaPlayRemotely:
					return new RightOptionsPanelForms(OwnerAppWindow, ELeftSideMode.DlnaAndBrowsers, imps);
				case ERightSideMode.Admin:
					return new RightOptionsPanelForms(OwnerAppWindow, ELeftSideMode.InfoAndAbout, imps);

				case ERightSideMode.ExtWidthAdditionPanel:
					if (!OwnerAppWindow.DisplayState.bIsPossibleForExtWidthPanel || OwnerAppWindow.DisplayState.IsPortrait)
						return null;
					return new ExtWidthAdditionPanel(OwnerAppWindow);

				case ERightSideMode.None:
				default:
					return null;
			}
		}

		protected override void CreateAndSetPanel(ERightSideMode mode, DlgPanelInitParams imps)
		{			
			var grp = ((PriroRel.MainForm.PanelsLayoutManagerForms)OwnerAppWindow.PanelsLayout)._OsdParentPanel;

			// The batch makes removing the old view and adding the new one apply together.
			grp.BatchBegin();

			if (_UiFragment != null)
			{
				// OnBeforeDestroyView runs while the old view is still in the group, and
				// OnAfterDestroyView runs once it has been removed.
				_UiFragment.OnBeforeDestroyView();
				grp.ClearChilds();
				_UiFragment.OnAfterDestroyView();
			}

			_UiFragment = CreateBasePanel(mode, imps);

			View createdView = null;

			if (_UiFragment != null)
			{
				createdView = ((ICreateView)_UiFragment).CreateView(_InstanceState);

				createdView.SizeChanged += V_SizeChanged;

				grp.Content = createdView;
			}

			grp.BatchCommit();

			_InstanceState = null;
		}

		private void V_SizeChanged(object sender, EventArgs e)
		{
			Xamarin.Forms.View v = (sender as Xamarin.Forms.View);
			if(v != null)
			{
				// Unsubscribing here means only the first size change calls AfterCreatePanel, not
				// later resizes.
				v.SizeChanged -= V_SizeChanged;
			}

			_UiFragment.AfterCreatePanel();
		}
	}
}
