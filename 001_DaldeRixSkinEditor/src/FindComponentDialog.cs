/*
 * Searches every form host of the manager for components whose name contains the filter text,
 * ignoring case, and lists them as form name, a dot, then component name. The list is rebuilt on
 * each keystroke and each time the dialog becomes visible. Its first entry is preselected, so
 * Enter or the Select button returns a match at once, and the caller reads SelectedComponent after
 * OK.
 */
using System;
using System.Windows.Forms;
using DaldeRix.SkinEditor.Design;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Lists the components of every hosted form whose name contains the typed text.
	/// </summary>
	public class FindComponentDialog : Form
	{
		private FormHostManager _manager;
		private TextBox _filterTextBox = new TextBox();
		private ListBox _listBox = new ListBox();

		public FindComponentDialog(FormHostManager manager)
		{
			_manager = manager;
			_filterTextBox.Dock = DockStyle.Top;
			_filterTextBox.TextChanged += delegate { FillList(); };
			_listBox.Dock = DockStyle.Fill;
			_listBox.IntegralHeight = false;
			_listBox.FormattingEnabled = true;
			// The list holds ComponentHost objects, and only their displayed text is built here,
			// by asking the manager which form host owns each one.
			_listBox.Format += delegate(object sender, ListControlConvertEventArgs e)
			{
				ComponentHost componentHost = (ComponentHost)e.ListItem;
				e.Value = _manager.GetFormHost(componentHost).FormName + "." + componentHost.Name;
			};
			_listBox.DoubleClick += delegate { DialogResult = DialogResult.OK; };
			Button okButton = new Button();
			okButton.Text = "Select";
			okButton.Dock = DockStyle.Bottom;
			okButton.DialogResult = DialogResult.OK;
			Controls.Add(_listBox);
			Controls.Add(_filterTextBox);
			Controls.Add(okButton);
			AcceptButton = okButton;
			Text = "Find Component";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(300, 320);
		}

		/// <summary>
		/// Null when no component matched and the list is empty.
		/// </summary>
		public ComponentHost SelectedComponent
		{
			get { return (ComponentHost)_listBox.SelectedItem; }
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				FillList();
				_filterTextBox.Focus();
			}
		}

		private void FillList()
		{
			_listBox.Items.Clear();
			foreach (FormHost formHost in _manager.FormHosts)
			{
				foreach (ComponentHost componentHost in formHost.ComponentHosts)
				{
					// An empty filter matches every name, because IndexOf of an empty string
					// returns 0.
					if (componentHost.Name.IndexOf(_filterTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						_listBox.Items.Add(componentHost);
					}
				}
			}
			if (_listBox.Items.Count > 0)
			{
				_listBox.SelectedIndex = 0;
			}
		}
	}
}
