/*
 * Displays a skin header read-only and lets the user pick its SkinDefinition from the fixed list.
 * The SkinInfo setter copies the given header into a private object and fills the text box, combo
 * box and picture. The getter writes the chosen definition's name into that copy before returning
 * it, so the caller's header is changed only if the caller takes the result back after OK.
 */
using System;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Shows the skin's header and lets the definition be chosen. It works on a copy, which the
	/// caller takes back on OK.
	/// </summary>
	public class InfoDialog : Form
	{
		private SkinInfo _skinInfo;
		private TextBox _infoTextBox = new TextBox();
		private ComboBox _definitionComboBox = new ComboBox();
		private PictureBox _pictureBox = new PictureBox();

		public InfoDialog()
		{
			_infoTextBox.Multiline = true;
			_infoTextBox.ReadOnly = true;
			_infoTextBox.SetBounds(12, 12, 400, 84);
			Label definitionLabel = new Label();
			definitionLabel.Text = "Definition:";
			definitionLabel.SetBounds(12, 107, 70, 20);
			_definitionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// The items are the shared SkinDefinition instances, so the object returned by
			// GetByName is one of them and can be selected directly.
			_definitionComboBox.Items.AddRange(SkinDefinition.All);
			_definitionComboBox.SetBounds(86, 104, 150, 24);
			_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			_pictureBox.BorderStyle = BorderStyle.FixedSingle;
			_pictureBox.SetBounds(12, 136, 256, 196);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(256, 342, 75, 26);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(337, 342, 75, 26);
			Controls.AddRange(new Control[] { _infoTextBox, definitionLabel, _definitionComboBox, _pictureBox, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Text = "Skin information";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(424, 380);
		}

		public SkinInfo SkinInfo
		{
			get
			{
				// The definition is stored as its name string, taken from SkinDefinition.ToString.
				_skinInfo.Definition = _definitionComboBox.SelectedItem.ToString();
				return _skinInfo;
			}
			set
			{
				// A fresh object is filled field by field, but the screenshot Image is the same
				// object as the source's, not a duplicate.
				_skinInfo = new SkinInfo();
				_skinInfo.Mode = value.Mode;
				_skinInfo.Definition = value.Definition;
				_skinInfo.ApplicationVersion = value.ApplicationVersion;
				_skinInfo.InterfaceVersion = value.InterfaceVersion;
				_skinInfo.MajorVersion = value.MajorVersion;
				_skinInfo.MinorVersion = value.MinorVersion;
				_skinInfo.ScreenShot = value.ScreenShot;
				_infoTextBox.Text = "Mode: " + value.Mode + "\r\nVersion: " + value.MajorVersion + "." + value.MinorVersion
					+ "\r\nApplication: " + value.ApplicationVersion + "\r\nEditor: " + value.InterfaceVersion;
				// A null or unknown name selects Undefined because GetByName falls back to it; a
				// header naming "hd" selects HD, since the match ignores case.
				_definitionComboBox.SelectedItem = SkinDefinition.GetByName(value.Definition);
				_pictureBox.Image = value.ScreenShot;
			}
		}
	}
}
