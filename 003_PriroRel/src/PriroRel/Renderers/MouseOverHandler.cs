/*
 * Forwards mouse hover and left-button events from a WPF-rendered Xamarin.Forms view to its
 * FormsMyControlHelper as enter, leave, pressed and released calls. The native element is looked
 * up through the WPF renderer on SizeChanged. The first size change that finds one hooks the four
 * mouse events on it and unsubscribes from SizeChanged. Dispose removes whichever of these hooks
 * are in place.
 */
using System;
using System.Windows;
using System.Windows.Input;
using PriroRel.MyViews.Helpers;
using CPC.PlatformDepended;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

namespace PriroRel.Renderers
{
    class MouseOverHandler : IDisposable
	{
		private FrameworkElement _Control;
		private PriroRel.MyViews.Helpers.FormsMyControlHelper _ViewBackgroundHelper;
		private View _View;

		public MouseOverHandler(Xamarin.Forms.View view, PriroRel.MyViews.Helpers.FormsMyControlHelper bg)
		{
			_View = view;
			view.SizeChanged += View_SizeChanged;
			_ViewBackgroundHelper = bg;
		}

		private void View_SizeChanged(object sender, EventArgs e)
		{
			var r = Xamarin.Forms.Platform.WPF.Platform.GetRenderer(_View);
			// Without a renderer, or while its native element is still null, the handler stays
			// subscribed and tries again on the next size change.
			if (r == null) { return; }
			var n = r.GetNativeElement();
			if (n != null)
			{
				this._Control = n;
				// Unsubscribing here keeps later size changes from hooking the mouse events a
				// second time.
				_View.SizeChanged -= View_SizeChanged;
				this._Control.MouseEnter += this.Control_MouseEnter;
				this._Control.MouseLeave += this.Control_MouseLeave;
				this._Control.MouseLeftButtonDown += _Control_MouseLeftButtonDown;
				this._Control.MouseLeftButtonUp += _Control_MouseLeftButtonUp;
			}
			
			
		}

		/// <summary>
		/// Unhooks the native events, and the SizeChanged handler if the control was never found.
		/// </summary>
		public void Dispose()
		{
			_View.SizeChanged -= View_SizeChanged;
			if (this._Control != null)
			{
				this._Control.MouseEnter -= this.Control_MouseEnter;
				this._Control.MouseLeave -= this.Control_MouseLeave;
				this._Control.MouseLeftButtonDown -= _Control_MouseLeftButtonDown;
				this._Control.MouseLeftButtonUp -= _Control_MouseLeftButtonUp;
			}
		}

		private void Control_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
		{
			_ViewBackgroundHelper.OnMouseOverLeave();
		}

		private void Control_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
		{
			_ViewBackgroundHelper.OnMouseOverEnter();
		}

		private void _Control_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			_ViewBackgroundHelper.OnPressed(true);
		}
		private void _Control_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			_ViewBackgroundHelper.OnReleased(true);
		}
	}

}
