/*
 * Builds a fixed, centred dialog showing the running assembly's name and version on two lines,
 * with an OK button that closes it returning DialogResult.OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Name and version of the editor.
	/// </summary>
	public class AboutBox : Form
	{
		public AboutBox()
		{
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			label.Text = name.Name + "\nVersion " + name.Version;
			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.Dock = DockStyle.Bottom;
			okButton.DialogResult = DialogResult.OK;
			// The button is added last so it docks first, taking the bottom strip before the label
			// fills the rest.
			Controls.Add(label);
			Controls.Add(okButton);
			AcceptButton = okButton;
			Text = "About " + name.Name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(260, 110);
		}
	}
}
