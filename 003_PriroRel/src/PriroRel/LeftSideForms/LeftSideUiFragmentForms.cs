/*
 * Adapts a UICLeftMenuFormsWrapper to the UicLeftSideUiFragment base, forwarding lifecycle, focus,
 * command and dialog-button calls to the wrapper or to its Model.
 */
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.LeftSide;
using UIC.UIElementModels;
using UIC;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using UIC.Managers;
using UIC.Helpers;

namespace PriroRel.LeftSideForms
{
	class LeftSideUiFragmentForms: UicLeftSideUiFragment
	{
		/// <summary>
		/// Set by the left manager for each show or hide animation; it stays null until then, which
		/// is why ContainerOnDestroy checks for null.
		/// </summary>
		public ViewContainer ViewContainer;
		private UICLeftMenuFormsWrapper _UICLeftMenuFormsWrapper;

		public LeftSideUiFragmentForms(DlgPanelInitParams imps, ELeftSideMode mode, AppWindow wnd)
		{
			// Passes false for bRightOptionsMode, since this fragment serves the left menu itself.
			_UICLeftMenuFormsWrapper = new UICLeftMenuFormsWrapper(imps, mode, false, wnd);
		}

		public View CreateView( MyBundle state, IGroup dbgParent, ref View buttonsLayoutOrNull)
		{
			return _UICLeftMenuFormsWrapper.CreateView(state, dbgParent, ref buttonsLayoutOrNull);
		}


		public override void OnBeforeDestroy()
		{
			_UICLeftMenuFormsWrapper.OnBeforeDestroy();
		}

		public override void OnDestroy()
		{
			_UICLeftMenuFormsWrapper.OnDestroy();
		}

		public override void AfterAddView()
		{
			_UICLeftMenuFormsWrapper.TryAfterRealAddView();
		}

		protected override bool OnDialogButton(ELeftSideDialogButton btn, bool isHardwareKey)
		{
			return _UICLeftMenuFormsWrapper.OnDialogButton(btn, isHardwareKey);
		}

		public bool FindFocus()
		{
			return _UICLeftMenuFormsWrapper.FindFocus();
		}

		public bool IsChannelList()
		{
			return _UICLeftMenuFormsWrapper.IsChannelList();
		}

		public override void ContainerOnDestroy()
		{
			if(ViewContainer!=null) ViewContainer.OnDestroy();
		}

		public override bool SendSimpleCommand(EUICSimpleCommands cmd)
		{
			return _UICLeftMenuFormsWrapper.SendSimpleCommand(cmd);
		}

		public override string GetCaption()
		{
			// Model is assigned in the wrapper's CreateView, so this is reached after the view has
			// been built.
			return _UICLeftMenuFormsWrapper.Model.GetCaption();
		}

		protected override bool IsCancelBackButton()
		{
			// Returns false while no model has been created.
			return _UICLeftMenuFormsWrapper.Model != null && _UICLeftMenuFormsWrapper.Model.IsCancelBackButton();
		}

		public override ChList.Node GetCurrentNodeIfChannelList()
		{
			if (_UICLeftMenuFormsWrapper.Model == null)
				return null;

			return _UICLeftMenuFormsWrapper.Model.GetCurrentNodeIfChannelList();
		}

		public override void UpdateNodeIfChannelList(ChList.Node node)
		{
			if (_UICLeftMenuFormsWrapper.Model != null)
				_UICLeftMenuFormsWrapper.Model.UpdateNodeIfChannelList(node);
		}

		public override void OnSaveInstanceState(MyBundle state)
		{
			if (_UICLeftMenuFormsWrapper.Model != null)
				 _UICLeftMenuFormsWrapper.Model.OnSaveInstanceState(state);
		}

		public override void OnUpdateOfParameter(DlgPanelInitParams imps)
		{
			_UICLeftMenuFormsWrapper.OnUpdateOfParameter(imps);
		}


		public override bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
		{
			// The model gets the menu event first; when there is no model or it declines, the base
			// handler runs.
			if (_UICLeftMenuFormsWrapper.Model != null && _UICLeftMenuFormsWrapper.Model.OnMenuButton(menuEventParams, ref result))
			{
				return true;
			}
			return base.OnMenuButton(menuEventParams, ref result);
		}
	}
}
