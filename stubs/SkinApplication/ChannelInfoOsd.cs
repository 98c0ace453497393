// Stand-in for the skinnable application that the skin editor opens: the on-screen display that
// shows the current channel.
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace SkinApplication
{
	public class ChannelInfoOsd : OSDForm
	{
		private System.Windows.Forms.Panel infoPanel;
		private System.Windows.Forms.Label channelLabel;
		private System.Windows.Forms.Label eventLabel;
		private System.Windows.Forms.ProgressBar eventProgress;

		public ChannelInfoOsd()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.infoPanel = new System.Windows.Forms.Panel();
			this.channelLabel = new System.Windows.Forms.Label();
			this.eventLabel = new System.Windows.Forms.Label();
			this.eventProgress = new System.Windows.Forms.ProgressBar();
			this.infoPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// infoPanel
			//
			this.infoPanel.BackColor = System.Drawing.Color.FromArgb(32, 32, 48);
			this.infoPanel.Controls.Add(this.channelLabel);
			this.infoPanel.Controls.Add(this.eventLabel);
			this.infoPanel.Controls.Add(this.eventProgress);
			this.infoPanel.Location = new System.Drawing.Point(10, 10);
			this.infoPanel.Name = "infoPanel";
			this.infoPanel.Size = new System.Drawing.Size(460, 80);
			//
			// channelLabel
			//
			this.channelLabel.ForeColor = System.Drawing.Color.White;
			this.channelLabel.Location = new System.Drawing.Point(10, 8);
			this.channelLabel.Name = "channelLabel";
			this.channelLabel.Size = new System.Drawing.Size(300, 20);
			this.channelLabel.Text = "1. Channel";
			//
			// eventLabel
			//
			this.eventLabel.ForeColor = System.Drawing.Color.Silver;
			this.eventLabel.Location = new System.Drawing.Point(10, 32);
			this.eventLabel.Name = "eventLabel";
			this.eventLabel.Size = new System.Drawing.Size(300, 20);
			this.eventLabel.Text = "Now: Event";
			//
			// eventProgress
			//
			this.eventProgress.Location = new System.Drawing.Point(10, 58);
			this.eventProgress.Name = "eventProgress";
			this.eventProgress.Size = new System.Drawing.Size(440, 12);
			this.eventProgress.Value = 40;
			//
			// ChannelInfoOsd
			//
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(480, 100);
			this.Controls.Add(this.infoPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ChannelInfoOsd";
			this.Text = "Channel info";
			this.infoPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
