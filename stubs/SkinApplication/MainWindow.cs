// Stand-in for the skinnable application that the skin editor opens: its main window (the first
// SkinForm in the assembly, so the editor takes it as the main form).
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace SkinApplication
{
	public class MainWindow : SkinForm
	{
		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Button settingsButton;
		private System.Windows.Forms.Panel channelPanel;
		private System.Windows.Forms.ListBox channelList;
		private System.Windows.Forms.Label statusLabel;

		public MainWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.headerPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.settingsButton = new System.Windows.Forms.Button();
			this.channelPanel = new System.Windows.Forms.Panel();
			this.channelList = new System.Windows.Forms.ListBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.headerPanel.SuspendLayout();
			this.channelPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// headerPanel
			//
			this.headerPanel.BackColor = System.Drawing.Color.SteelBlue;
			this.headerPanel.Controls.Add(this.titleLabel);
			this.headerPanel.Controls.Add(this.settingsButton);
			this.headerPanel.Location = new System.Drawing.Point(0, 0);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(400, 48);
			//
			// titleLabel
			//
			this.titleLabel.ForeColor = System.Drawing.Color.White;
			this.titleLabel.Location = new System.Drawing.Point(12, 14);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(200, 20);
			this.titleLabel.Text = "Skin Application";
			//
			// settingsButton
			//
			this.settingsButton.Location = new System.Drawing.Point(300, 12);
			this.settingsButton.Name = "settingsButton";
			this.settingsButton.Size = new System.Drawing.Size(88, 24);
			this.settingsButton.Text = "Settings";
			//
			// channelPanel
			//
			this.channelPanel.Controls.Add(this.channelList);
			this.channelPanel.Controls.Add(this.statusLabel);
			this.channelPanel.Location = new System.Drawing.Point(0, 48);
			this.channelPanel.Name = "channelPanel";
			this.channelPanel.Size = new System.Drawing.Size(400, 252);
			//
			// channelList
			//
			this.channelList.Items.AddRange(new object[] { "Channel 1", "Channel 2", "Channel 3" });
			this.channelList.Location = new System.Drawing.Point(12, 12);
			this.channelList.Name = "channelList";
			this.channelList.Size = new System.Drawing.Size(376, 200);
			//
			// statusLabel
			//
			this.statusLabel.Location = new System.Drawing.Point(12, 222);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(376, 20);
			this.statusLabel.Text = "Ready";
			//
			// MainWindow
			//
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.Controls.Add(this.channelPanel);
			this.Controls.Add(this.headerPanel);
			this.Name = "MainWindow";
			this.Text = "Skin Application";
			this.headerPanel.ResumeLayout(false);
			this.channelPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
