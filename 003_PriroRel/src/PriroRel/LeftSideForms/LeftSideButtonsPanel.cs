/*
 * Builds a right-aligned row of dialog buttons: OK, Back or Cancel, and up to two custom buttons.
 * Clicks go first to the owning wrapper's OnDialogButton; if it does not handle them, the window
 * navigates back, tagged with the button. The expected order is to construct, call
 * AddButtonsPanelToView (each call rebuilds the row), adjust buttons by ID, then call OnDestroy to
 * leave the localization event.
 */
using System;
using NoPCL;
using PriroRel.FtvAppWindows;
using PriroRel.Code;
using PriroRel.MyViews;
using PriroRel.PopupDialogs;
using ProgSharedRes;
using UIC;
using UIC.AppWindows;
using UIC.DialogPanels;
using UIC.Helpers;
using UIC.OSD;
using UIC.UIElementModels;
using PriroRel.OSD;
using UIC.OSD.ChannelInfo;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using CPC.PlatformDepended;
using UIC.Managers;


namespace PriroRel.LeftSideForms
{
	public class LeftSideButtonsPanel
	{
		StackLayout _ButtonPanelView;
		TextButtonView _OKButton;
		TextButtonView _BackButton;
		TextButtonView _CustomButton;
		TextButtonView _SecondButton;
		UICLeftMenuFormsWrapper _Owner;
		public AppWindow OwnerAppWindow;

		internal StackLayout ButtonPanelView
		{
			get
			{
				return _ButtonPanelView;
			}
		}

		public LeftSideButtonsPanel(UICLeftMenuFormsWrapper o, AppWindow wnd)
		{
			_Owner = o;
			OwnerAppWindow = wnd;

			Loc.OnLocalizationChanged += Loc_OnLocalizationChanged;
		}

		/// <summary>
		/// Only Back is relabelled on a language change; the other buttons keep the text passed in.
		/// </summary>
		void Loc_OnLocalizationChanged()
		{
			if (_BackButton != null)
				_BackButton.Text = GetBackCaption();

		}

		/// <summary>
		/// Resetting all four fields first means ID lookups never reach buttons from an earlier
		/// build. Buttons are appended in creation order, so the row reads OK, Back, custom, second
		/// custom.
		/// </summary>
		public void AddButtonsPanelToView(IGroup parentView, BaseDlgPanel context, string caption = null, string customCaption = null, string custom2OrNull = null)
		{
			_CustomButton = null;
			_OKButton = null;
			_SecondButton = null;
			_BackButton = null;
			_ButtonPanelView = new StackLayout();

			_ButtonPanelView.Orientation = StackOrientation.Horizontal;
			// The top margin is the button gap when the row sits under dialog content. It is the
			// border when the row is built detached and fetched through ButtonPanelView.
			_ButtonPanelView.Margin = new Thickness(0, parentView != null ? Dimentions.VerticalDivForButtons : Dimentions.LeftRightBorder, Dimentions.LeftRightBorder, Dimentions.LeftRightBorder);
			_ButtonPanelView.HorizontalOptions = new LayoutOptions(LayoutAlignment.End, true);
			_ButtonPanelView.Spacing = Dimentions.ButtonsDiv;

			if (parentView!=null)
				parentView.AddChild(_ButtonPanelView);

			// Options mode applies only to a right-side options dialog outside the left-menu
			// control window. In that mode there is no Back button, and OK appears only for an
			// explicit caption.
			var bOptionsMode = context.bRightOptionsMode && OwnerAppWindow.WindowClassID != MultiAppWindow.EWCID.LeftMenuControl;
			// The NO_OK_BUTTON caption removes OK entirely; a null caption means the localized OK
			// text.
			if (caption != BaseDlgPanel.NO_OK_BUTTON)
			{
				if ((!bOptionsMode ) || caption != null)
				{
					if (caption == null)
						caption = CPC.Loc.g.GetString("Button_OK");
					_OKButton = CreateButton(caption, okButton_Click);
				}
			}

			if (!bOptionsMode)
			{
				// OK is created before this call on purpose, because GetBackCaption reads
				// _OKButton to choose between Back and Cancel.
				_BackButton = CreateButton(GetBackCaption(), backButton_Click);
			}

			if (!string.IsNullOrEmpty(customCaption))
			{
				_CustomButton = CreateButton(customCaption, customButton_Click);
			}

			if (!string.IsNullOrEmpty(custom2OrNull))
			{
				 _SecondButton = CreateButton(custom2OrNull, secondCustomButton_Click);
			}
		}

		private string GetBackCaption()
		{
			// Cancel when an OK button exists, Back when it does not.
			return _OKButton == null ? CPC.Loc.g.GetString("Button_Back") : CPC.Loc.g.GetString("Button_Cancel");
		}

		public void OnDestroy()
		{
			// Without this, the localization event would keep reaching this panel after it is
			// destroyed.
			Loc.OnLocalizationChanged -= Loc_OnLocalizationChanged;

			_ButtonPanelView = null;
		}

		private TextButtonView CreateButton(string caption, Action proc)
		{
			TextButtonView r = new TextButtonView();

			r.Text = caption;
			r._FormsMyControlHelper.Click += proc;

			// With cyclic moving on, Down on any button jumps focus to the window's back button.
			if (Options.bCyclicMoving)
			{
				r._FormsMyControlHelper.MyKeyPress += DownKeyPressProc;
			}

			_ButtonPanelView.Children.Add(r);
			return r;
		}

		/// <summary>
		/// ARROW_DOWN is always marked handled, on both press and release. Focus moves only on the
		/// press, and only when the window has a back button.
		/// </summary>
		private void DownKeyPressProc(object sender, UICKeyEventArgs args, ref bool handled)
		{
			if (args.Key == UIC.Actions.MyKeycode.ARROW_DOWN)
			{
				if (args.bIsDown && OwnerAppWindow.BackButton != null)
				{
					OwnerAppWindow.BackButton.FocusToBackButton();
				}

				handled = true;
			}
		}

		/// <summary>
		/// Returns null for IDs not created in the last AddButtonsPanelToView call, so the setters
		/// below quietly do nothing.
		/// </summary>
		TextButtonView FindButtonByID(ELeftSideDialogButton btn)
		{
			switch (btn)
			{
				case ELeftSideDialogButton.Back:
					return _BackButton;

				case ELeftSideDialogButton.OptionMenu:
					return _CustomButton;

				case ELeftSideDialogButton.SecondOptionMenu:
					return _SecondButton;

				case ELeftSideDialogButton.OK:
					return _OKButton;

				default:
					return null;
			}
		}

		public void SetButtonText(ELeftSideDialogButton btn, string text)
		{
			var b = FindButtonByID(btn);
			if (b != null)
				b.Text = text;
		}

		public void SetButtonVisible(ELeftSideDialogButton btn, bool visible)
		{
			var b = FindButtonByID(btn);
			if (b != null)
				b.IsVisible = visible;
		}

		protected void SetButtonFocus(ELeftSideDialogButton btn)
		{
			var b = FindButtonByID(btn);
			if (b != null)
			{
				(OwnerAppWindow as AppWindowForms).FocusManager.DoRequestFocus(b);
			}
		}

		private void okButton_Click()
		{
			// OnDialogButton returning true means the owner handled the click, so no back
			// navigation follows.
			if (!_Owner.OnDialogButton(ELeftSideDialogButton.OK))
				OwnerAppWindow.IUIMainApi_Back(EBackType.Normal, ELeftSideDialogButton.OK);
		}

		private void secondCustomButton_Click()
		{
			if (!_Owner.OnDialogButton(ELeftSideDialogButton.SecondOptionMenu))
				OwnerAppWindow.IUIMainApi_Back(EBackType.Normal, ELeftSideDialogButton.SecondOptionMenu);
		}


		private void customButton_Click()
		{
			if (!_Owner.OnDialogButton(ELeftSideDialogButton.OptionMenu))
				OwnerAppWindow.IUIMainApi_Back(EBackType.Normal, ELeftSideDialogButton.OptionMenu);
		}

		private void backButton_Click()
		{
			// Runs before the owner is asked, so it happens whether or not the owner handles Back.
			_Owner.Model?.IsCancelBackButton();

			if (!_Owner.OnDialogButton(ELeftSideDialogButton.Back))
			{
				// In right options mode, Back is turned into a Down command instead of closing the
				// window.
				if (_Owner.Model != null && (_Owner.Model.bRightOptionsMode))
				{
					OwnerAppWindow.IUIMainApi_SendSimpleCommand(EUICSimpleCommands.Down);
				}
				else
				{
					OwnerAppWindow.IUIMainApi_Back(EBackType.Normal, ELeftSideDialogButton.Back);
				}
			}				
		}
	}
}
