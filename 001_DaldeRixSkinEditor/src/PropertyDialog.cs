/*
 * Shows a set of property names and values as checked items and, when read back, returns only
 * those the user still has checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Lists the copied properties with their values; those left unchecked are dropped.
	/// </summary>
	public class PropertyDialog : Form
	{
		private CheckedListBox _listBox = new CheckedListBox();

		public PropertyDialog()
		{
			_listBox.Dock = DockStyle.Fill;
			_listBox.CheckOnClick = true;
			_listBox.IntegralHeight = false;
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Dock = DockStyle.Bottom;
			okButton.DialogResult = DialogResult.OK;
			Controls.Add(_listBox);
			Controls.Add(okButton);
			AcceptButton = okButton;
			Text = "Copied Properties";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(320, 320);
		}

		public Dictionary<string, object> Properies
		{
			get
			{
				Dictionary<string, object> properies = new Dictionary<string, object>();
				// Each item is the KeyValuePair added by the setter, so the checked items rebuild
				// the dictionary directly and unchecked entries are left out of the result.
				foreach (KeyValuePair<string, object> property in _listBox.CheckedItems)
				{
					properies[property.Key] = property.Value;
				}
				return properies;
			}
			set
			{
				_listBox.Items.Clear();
				foreach (KeyValuePair<string, object> property in value)
				{
					// Every property starts checked, so pressing OK at once returns the whole set.
					_listBox.Items.Add(property, true);
				}
			}
		}
	}
}
