// Stand-in for the skinnable application that the skin editor opens: the on-screen display that
// shows the volume.
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace SkinApplication
{
	public class VolumeOsd : OSDForm
	{
		private System.Windows.Forms.Panel volumePanel;
		private System.Windows.Forms.Label volumeLabel;
		private System.Windows.Forms.ProgressBar volumeBar;

		public VolumeOsd()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.volumePanel = new System.Windows.Forms.Panel();
			this.volumeLabel = new System.Windows.Forms.Label();
			this.volumeBar = new System.Windows.Forms.ProgressBar();
			this.volumePanel.SuspendLayout();
			this.SuspendLayout();
			//
			// volumePanel
			//
			this.volumePanel.BackColor = System.Drawing.Color.FromArgb(32, 32, 48);
			this.volumePanel.Controls.Add(this.volumeLabel);
			this.volumePanel.Controls.Add(this.volumeBar);
			this.volumePanel.Location = new System.Drawing.Point(10, 10);
			this.volumePanel.Name = "volumePanel";
			this.volumePanel.Size = new System.Drawing.Size(220, 50);
			//
			// volumeLabel
			//
			this.volumeLabel.ForeColor = System.Drawing.Color.White;
			this.volumeLabel.Location = new System.Drawing.Point(10, 6);
			this.volumeLabel.Name = "volumeLabel";
			this.volumeLabel.Size = new System.Drawing.Size(200, 18);
			this.volumeLabel.Text = "Volume";
			//
			// volumeBar
			//
			this.volumeBar.Location = new System.Drawing.Point(10, 28);
			this.volumeBar.Name = "volumeBar";
			this.volumeBar.Size = new System.Drawing.Size(200, 12);
			this.volumeBar.Value = 70;
			//
			// VolumeOsd
			//
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 70);
			this.Controls.Add(this.volumePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "VolumeOsd";
			this.Text = "Volume";
			this.volumePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
