/*
 * Builds a small fixed dialog that asks, with two radio buttons, what kind of skin to create, with
 * OK and Cancel buttons. The caller reads IsOSD after the dialog closes with OK. The GUI option
 * starts checked, so IsOSD is false unless the user picks OSD.
 */
using System;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Asks whether a new skin is for the application's windows (GUI) or its on-screen displays.
	/// </summary>
	public class ChooseFormDialog : Form
	{
		private RadioButton _guiRadioButton = new RadioButton();
		private RadioButton _osdRadioButton = new RadioButton();

		public ChooseFormDialog()
		{
			_guiRadioButton.Text = "GUI forms";
			_guiRadioButton.Name = "guiRadioButton";
			_guiRadioButton.Checked = true;
			_guiRadioButton.SetBounds(12, 12, 200, 24);
			_osdRadioButton.Text = "OSD forms";
			_osdRadioButton.Name = "osdRadioButton";
			_osdRadioButton.SetBounds(12, 40, 200, 24);
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.SetBounds(50, 76, 75, 26);
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(135, 76, 75, 26);
			Controls.AddRange(new Control[] { _guiRadioButton, _osdRadioButton, okButton, cancelButton });
			// Enter presses OK and Escape presses Cancel, and each button's DialogResult closes
			// the modal dialog with that result.
			AcceptButton = okButton;
			CancelButton = cancelButton;
			Text = "New skin";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(224, 114);
		}

		public bool IsOSD
		{
			// Both buttons share the form as container, so exactly one is checked.
			get { return _osdRadioButton.Checked; }
		}
	}
}
