/*
 * Hosts a left-side menu model on the right side of the window. A UICLeftMenuFormsWrapper builds
 * the menu view and optional panel buttons, which sit under a caption row in one grid that also
 * holds a touch receiver and the window header buttons. CreateView fills the grid.
 * LeftSideShowOnRight and the RedKey command tear the wrapper down and build a fresh one in its
 * place. Localization and skin events are subscribed in the constructor and removed in
 * OnBeforeDestroyView, and the wrapper is destroyed in two steps across OnBeforeDestroyView and
 * OnAfterDestroyView.
 */
namespace PriroRel.RightSideForms
{
	using System;
	using PriroRel.LeftSideForms;
	using PriroRel.MyViews;
	using Tools;
	using UIC;
	using UIC.AppWindows;
	using UIC.DialogPanels;
	using UIC.LeftSide;
	using UIC.UIElementModels;
	using Xamarin.Forms;

	internal class RightOptionsPanelForms : BaseRightSideUiFragmentForms
	{
		protected CaptionLabel _Caption = new CaptionLabel();
		private UICLeftMenuFormsWrapper _UICLeftMenuFormsWrapper;

		private FocusableGrid _MainLayout = new FocusableGrid(false);
		private FtvAppWindows.FtvTopMainMenu.WindowHeaderButtons _WindowHeaderButtons;
		private View _LastModelView;
		private View _LastPanelButtons;

		public RightOptionsPanelForms(AppWindow wnd, ELeftSideMode panelMode, DlgPanelInitParams mpip) : base(wnd)
		{
			_MainLayout.VerticalOptions = LayoutOptions.FillAndExpand;
			_MainLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
			// Row 0 sizes to the caption and row 1 takes the remaining height for the menu view;
			// column 1 sizes to the header buttons and column 0 takes the remaining width.
			_MainLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
			_MainLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
			_MainLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Star });
			_MainLayout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
			_MainLayout.Padding = new Thickness(Dimentions.LeftRightBorder, 0, 0, 0);

			_UICLeftMenuFormsWrapper = new UICLeftMenuFormsWrapper(mpip, panelMode, true, OwnerAppWindow);

			FrameworkConverter.GridAdd(_MainLayout, _Caption, 0, 0);

			// Added to the caption's cell after the caption, so it is layered above it and
			// receives touches over that area; it is given the owning window.
			FrameworkConverter.GridAdd(_MainLayout, new NativeTouchReceiverMoveWnd(wnd), 0, 0);
			AddWindowHeaderButtons();
			_MainLayout.SizeChanged += _MainLayout_SizeChanged;
			Loc.OnLocalizationChanged += Loc_OnLocalizationChanged;

			OwnerAppWindow.OnSkinChange += OnSkinChanged;
			// Called once directly so the caption font is set before any skin change event fires.
			OnSkinChanged();
		}


		void OnSkinChanged()
		{
			_Caption.FontSize = Dimentions.Font_ExtraLarge;
		}


		private void _MainLayout_SizeChanged(object sender, EventArgs e)
		{
			// The menu view gets an explicit height of grid height minus caption height, e.g. 600
			// - 48 = 552; nothing is set while the grid has no positive height yet.
			if (_LastModelView != null && _MainLayout.Height > 0)
				_LastModelView.HeightRequest = _MainLayout.Height - _Caption.Height;
		}

		protected virtual void AddWindowHeaderButtons()
		{
			_WindowHeaderButtons = new FtvAppWindows.FtvTopMainMenu.WindowHeaderButtons(true, false, OwnerAppWindow, false);
			// The header buttons go into column 1, row 0 only when the helper produced a view.
			if (_WindowHeaderButtons._WindowHeaderButtons != null)
				FrameworkConverter.GridAdd(_MainLayout, _WindowHeaderButtons._WindowHeaderButtons, 1, 0);
		}


		private void Loc_OnLocalizationChanged()
		{
			_Caption.Text = _UICLeftMenuFormsWrapper.Model.GetCaption();
		}

		/// <summary>
		/// Replaces the menu view in row 1, and the panel buttons in the auto row 2, which is added
		/// once.
		/// </summary>
		private void SetModelView(MyBundle state)
		{
			if (_LastModelView != null)
				_MainLayout.Children.Remove(_LastModelView);
			if (_LastPanelButtons != null)
				_MainLayout.Children.Remove(_LastPanelButtons);

			View panelButtons = null;
			_LastModelView = _UICLeftMenuFormsWrapper.CreateView(state, null, ref panelButtons);
			_LastPanelButtons = panelButtons;

			if (_LastModelView != null)
				_LastModelView.VerticalOptions = LayoutOptions.FillAndExpand;
			
			// Applies the height rule to the new view at once instead of waiting for the next size
			// change.
			_MainLayout_SizeChanged(null, null);
			FrameworkConverter.GridAdd(_MainLayout, _LastModelView, 0, 1);
			Grid.SetColumnSpan(_LastModelView, 2);
			if(panelButtons != null)
			{
				// Row 2 is added only the first time panel buttons appear; later replacements
				// reuse it.
				if (_MainLayout.RowDefinitions.Count < 3)
					_MainLayout.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
				FrameworkConverter.GridAdd(_MainLayout, panelButtons, 0, 2);
				Grid.SetColumnSpan(panelButtons, 2);
			}
		}


		public override View CreateView(MyBundle state)
		{
			SetModelView(state);

			// Caption
			var captionTxt = _UICLeftMenuFormsWrapper.Model.GetCaption();
			// A null caption hides the caption label instead of showing empty text.
			if (captionTxt == null)
			{
				_Caption.IsVisible = false;
			}
			else
			{
				_Caption.Text = captionTxt;
			}
			return _MainLayout;
		}


		public override void LeftSideShowOnRight(ELeftSideMode m, DlgPanelInitParams p)
		{
			// The current model is closed with DoSelfOK(false) and its wrapper destroyed before a
			// new wrapper for mode m and params p replaces it; the view is then rebuilt with no
			// saved state.
			_UICLeftMenuFormsWrapper.Model.DoSelfOK(false);
			_UICLeftMenuFormsWrapper.OnBeforeDestroy();
			_UICLeftMenuFormsWrapper.OnDestroy();
			_UICLeftMenuFormsWrapper = new UICLeftMenuFormsWrapper(p, m, true, OwnerAppWindow);
			SetModelView(null);
			_Caption.Text = _UICLeftMenuFormsWrapper.Model.GetCaption();
		}


		public override bool OnMenuButton(MenuEventParams menuEventParams, ref MenuListResult result)
		{
			// Always reports the menu button as not handled here.
			return false;
		}

		public override void OnBeforeDestroyView()
		{
			Loc.OnLocalizationChanged -= Loc_OnLocalizationChanged;
			OwnerAppWindow.OnSkinChange -= OnSkinChanged;
			// The model is closed only if one exists; the wrapper's OnDestroy follows later in
			// OnAfterDestroyView.
			if (_UICLeftMenuFormsWrapper.Model != null)
				_UICLeftMenuFormsWrapper.Model.DoSelfOK(false);
			_UICLeftMenuFormsWrapper.OnBeforeDestroy();
		}

		public override void AfterCreatePanel()
		{
			_UICLeftMenuFormsWrapper.TryAfterRealAddView();
		}

		public override bool OnBackPressed(EBackType bt, bool isHardwareKey)
		{
			// Always reports the back press as not handled here.
			return false;
		}

		public override bool SendSimpleCommand(EUICSimpleCommands cmd)
		{
			if (cmd == EUICSimpleCommands.RedKey)
			{
				_UICLeftMenuFormsWrapper.OnBeforeDestroy();
				_UICLeftMenuFormsWrapper.OnDestroy();
				// The replacement keeps the old wrapper's Mode, read before the field is
				// reassigned, but starts from empty init params; returning true marks the RedKey
				// command as handled.
				_UICLeftMenuFormsWrapper = new UICLeftMenuFormsWrapper(new DlgPanelInitParams(), _UICLeftMenuFormsWrapper.Mode, true, OwnerAppWindow);
				SetModelView(null);
				return true;
			}
			return false;
		}

		public override void OnAfterDestroyView()
		{
			_UICLeftMenuFormsWrapper.OnDestroy();
		}
		public override bool IsNotTransparent() { return false; }
	}
}
