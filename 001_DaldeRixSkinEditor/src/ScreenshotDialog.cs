/*
 * Renders a chosen form host to an image of a given size and writes it to a file the user picks.
 * The caller sets Manager before SelectedFormHost, because that setter fills the combo box from
 * the manager's form hosts and then selects the given one. Save asks for a file name, renders
 * through GetScreenShot and closes the dialog with OK; Close or Escape ends it with Cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DaldeRix.SkinEditor.Design;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Saves a picture of a hosted form, at a chosen size, to a PNG or BMP file.
	/// </summary>
	public class ScreenshotDialog : Form
	{
		private FormHostManager _manager;
		private ComboBox _formComboBox = new ComboBox();
		private NumericUpDown _widthUpDown = new NumericUpDown();
		private NumericUpDown _heightUpDown = new NumericUpDown();
		private SaveFileDialog _saveFileDialog = new SaveFileDialog();

		public ScreenshotDialog()
		{
			_formComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_formComboBox.FormattingEnabled = true;
			_formComboBox.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = ((FormHost)e.ListItem).FormName; };
			_formComboBox.SetBounds(12, 12, 236, 24);
			// Width and height stay between 1 and 4096 pixels and start at 256 by 196.
			_widthUpDown.Maximum = _heightUpDown.Maximum = 4096;
			_widthUpDown.Minimum = _heightUpDown.Minimum = 1;
			_widthUpDown.Value = 256;
			_heightUpDown.Value = 196;
			_widthUpDown.SetBounds(12, 44, 80, 24);
			_heightUpDown.SetBounds(112, 44, 80, 24);
			_saveFileDialog.Filter = "PNG|*.png|BMP|*.bmp";
			Button saveButton = new Button();
			saveButton.Text = "Save...";
			saveButton.SetBounds(92, 80, 75, 26);
			saveButton.Click += delegate { SaveScreenShot(); };
			Button closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.DialogResult = DialogResult.Cancel;
			closeButton.SetBounds(173, 80, 75, 26);
			Controls.AddRange(new Control[] { _formComboBox, _widthUpDown, _heightUpDown, saveButton, closeButton });
			CancelButton = closeButton;
			Text = "Save screenshot";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 118);
		}

		public FormHostManager Manager
		{
			set { _manager = value; }
		}

		public FormHost SelectedFormHost
		{
			set
			{
				_formComboBox.Items.Clear();
				_formComboBox.Items.AddRange(_manager.FormHosts.ToArray());
				_formComboBox.SelectedItem = value;
			}
		}

		private void SaveScreenShot()
		{
			FormHost formHost = (FormHost)_formComboBox.SelectedItem;
			// Nothing happens when no form is selected or the file dialog is cancelled, and the
			// dialog then stays open.
			if (formHost != null && _saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				Size size = new Size((int)_widthUpDown.Value, (int)_heightUpDown.Value);
				// The rendered image is disposed once it has been written.
				using (Image image = formHost.GetScreenShot(size))
				{
					// FilterIndex is 1-based, so 2 is the BMP entry of the filter and any other
					// index saves a PNG.
					image.Save(_saveFileDialog.FileName, _saveFileDialog.FilterIndex == 2 ? ImageFormat.Bmp : ImageFormat.Png);
				}
				DialogResult = DialogResult.OK;
			}
		}
	}
}
