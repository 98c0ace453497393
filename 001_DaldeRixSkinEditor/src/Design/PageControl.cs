using System;
using System.Drawing;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor.Design
{
	/// <summary>
	/// Design page of one form host, placed on a tab. Child 0 is the selection mark, a small
	/// focusable square drawn at the selected component's corner; child 1 is the background
	/// ("TV screen") panel that holds the form.
	/// </summary>
	public class PageControl : Control
	{
		private FormHost _formHost;
		private Control _mark = new Control();
		private Panel _screen = new Panel();

		internal PageControl(FormHost formHost)
		{
			_formHost = formHost;
			_mark.BackColor = Color.Red;
			_mark.Size = new Size(7, 7);
			_mark.Visible = false;
			_screen.Dock = DockStyle.Fill;
			_screen.AutoScroll = true;
			_screen.BackgroundImageLayout = ImageLayout.Stretch;
			Controls.Add(_mark);
			Controls.Add(_screen);
		}

		internal Panel Screen
		{
			get { return _screen; }
		}

		/// <summary>
		/// Called once the page is on its tab: fills it and shows the form.
		/// </summary>
		public void Added()
		{
			Dock = DockStyle.Fill;
			_formHost.ShowForm();
		}

		/// <summary>
		/// Moves the selection mark to the component's top-left corner.
		/// </summary>
		internal void ShowSelection(ComponentHost componentHost)
		{
			Control control = componentHost == null ? null : componentHost.Control;
			_mark.Visible = control != null && control.Parent != null && IsHandleCreated;
			if (_mark.Visible)
			{
				Point corner = PointToClient(control.Parent.PointToScreen(control.Location));
				_mark.Location = new Point(corner.X - 3, corner.Y - 3);
			}
		}
	}
}
