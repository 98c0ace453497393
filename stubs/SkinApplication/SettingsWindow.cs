// Stand-in for the skinnable application that the skin editor opens: a second ordinary window.
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace SkinApplication
{
	public class SettingsWindow : SkinForm
	{
		private System.Windows.Forms.GroupBox videoGroup;
		private System.Windows.Forms.CheckBox fullScreenCheck;
		private System.Windows.Forms.Label rendererLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public SettingsWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.videoGroup = new System.Windows.Forms.GroupBox();
			this.fullScreenCheck = new System.Windows.Forms.CheckBox();
			this.rendererLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.videoGroup.SuspendLayout();
			this.SuspendLayout();
			//
			// videoGroup
			//
			this.videoGroup.Controls.Add(this.fullScreenCheck);
			this.videoGroup.Controls.Add(this.rendererLabel);
			this.videoGroup.Location = new System.Drawing.Point(12, 12);
			this.videoGroup.Name = "videoGroup";
			this.videoGroup.Size = new System.Drawing.Size(276, 90);
			this.videoGroup.Text = "Video";
			//
			// fullScreenCheck
			//
			this.fullScreenCheck.Location = new System.Drawing.Point(12, 24);
			this.fullScreenCheck.Name = "fullScreenCheck";
			this.fullScreenCheck.Size = new System.Drawing.Size(200, 24);
			this.fullScreenCheck.Text = "Start in full screen";
			//
			// rendererLabel
			//
			this.rendererLabel.Location = new System.Drawing.Point(12, 56);
			this.rendererLabel.Name = "rendererLabel";
			this.rendererLabel.Size = new System.Drawing.Size(200, 20);
			this.rendererLabel.Text = "Renderer: default";
			//
			// okButton
			//
			this.okButton.Location = new System.Drawing.Point(132, 114);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 24);
			this.okButton.Text = "OK";
			//
			// cancelButton
			//
			this.cancelButton.Location = new System.Drawing.Point(213, 114);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 24);
			this.cancelButton.Text = "Cancel";
			//
			// SettingsWindow
			//
			this.ClientSize = new System.Drawing.Size(300, 150);
			this.Controls.Add(this.videoGroup);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "SettingsWindow";
			this.Text = "Settings";
			this.videoGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
