/*
 * Shows a channel's programme guide events as the right-hand description view. The constructor
 * builds an EpgListModel over a stack layout, places the model's view in that layout, hands the
 * layout to the panels layout manager and focuses the list. Update feeds new channel data and
 * scrolls to the present, and Hide detaches the view by passing null to the same setter.
 */
using BaseTypes;
using ChList;
using PriroRel.MainForm;
using PriroRel.UIElements;
using PriroRel.UIEpg;
using System;
using UIC;
using UIC.AppWindows;
using UIC.Helpers;
using UIC.LeftSide;
using UIC.RightSide;
using UIC.RightSide.UicEpg;
using Xamarin.Forms;
using static UIC.RightSide.UicEpg.EpgListModel;

namespace PriroRel.RightSideForms
{
	class ChRightDescriptionPanel : ChRightDescriptionPanelBase
	{
		Xamarin.Forms.StackLayout _MainLayout = new StackLayout();
		EpgListModel _EpgListModel;

		View _EpgEventsListView;


		AppWindow OwnerAppWindow;

		public ChRightDescriptionPanel(AppWindow wnd)
		{
			OwnerAppWindow = wnd;

			_EpgListModel = new EpgListModel(OwnerAppWindow, new MyStackLayoutGroup(_MainLayout), EIntegrationMode.ChannelInfo, null);
			
			_EpgEventsListView = _EpgListModel.GetViewObject() as View;
			_MainLayout.Children.Add(_EpgEventsListView);

			// Both the list and its layout fill vertically, so the list gets the full height of
			// the panel.
			_EpgEventsListView.VerticalOptions = LayoutOptions.FillAndExpand;
			
			_MainLayout.VerticalOptions = LayoutOptions.FillAndExpand;

			((PanelsLayoutManagerForms)OwnerAppWindow.PanelsLayout).SetRightDescriptionView(_MainLayout);

			_EpgListModel.DoRequestFocus();
		}

		public override bool IsVisible()
		{
			return _MainLayout != null && _MainLayout.IsVisible;
		}

		public override void Hide()
		{
			((PanelsLayoutManagerForms)OwnerAppWindow.PanelsLayout).SetRightDescriptionView(null);
		}

		public override void Update(Channel ch, EPG.Data.EpgChannel epgChannel, Node node)
		{
			_EpgListModel.Update(ch, epgChannel, node);
			// Scrolls so the event airing at the current UTC time sits at the top of the list.
			_EpgListModel.GotoUtcTime(DateTime.UtcNow, true, true, UIC.Helpers.EEnsureVisibleMode.ListTop);
		}

		public override void RequestFocus()
		{
			_EpgListModel.DoRequestFocus();
		}		
	}
}
