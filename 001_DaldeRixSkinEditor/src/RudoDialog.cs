/*
 * Draws the manager's undo tree as a fully expanded TreeView, rebuilt from TopNode each time the
 * dialog is shown, with the current state bold and preselected and the node given through
 * LastSaveNode labelled as saved. Pressing the button first moves the skin to the chosen state
 * through GoTo, then closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.SkinEditor.Design;

namespace DaldeRix.SkinEditor
{
	/// <summary>
	/// Shows the undo tree: the current state in bold, the saved one marked. "Go to" undoes and
	/// redoes up to the chosen state and closes.
	/// </summary>
	public class RudoDialog : Form
	{
		private FormHostManager _manager;
		private RudoNode _lastSaveNode;
		private TreeView _treeView = new TreeView();

		public RudoDialog(FormHostManager manager)
		{
			_manager = manager;
			_treeView.Dock = DockStyle.Fill;
			_treeView.HideSelection = false;
			Button gotoButton = new Button();
			gotoButton.Text = "Go to";
			gotoButton.Dock = DockStyle.Bottom;
			gotoButton.DialogResult = DialogResult.OK;
			gotoButton.Click += delegate
			{
				if (_treeView.SelectedNode != null)
				{
					_manager.RudoTree.GoTo((RudoNode)_treeView.SelectedNode.Tag);
				}
			};
			Controls.Add(_treeView);
			Controls.Add(gotoButton);
			Text = "Actions";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 360);
		}

		/// <summary>
		/// Set this before showing the dialog, since it is only read while the tree is filled.
		/// </summary>
		public RudoNode LastSaveNode
		{
			set { _lastSaveNode = value; }
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				FillTree();
			}
		}

		private void FillTree()
		{
			_treeView.Nodes.Clear();
			AddNode(_treeView.Nodes, _manager.RudoTree.TopNode);
			_treeView.ExpandAll();
		}

		private void AddNode(TreeNodeCollection nodes, RudoNode rudoNode)
		{
			// Each TreeNode keeps its RudoNode in Tag so the button can hand it to GoTo; choosing
			// the current state changes nothing, because GoTo returns at once for it.
			TreeNode node = nodes.Add(rudoNode == _lastSaveNode ? rudoNode.Comment + " (saved)" : rudoNode.Comment);
			node.Tag = rudoNode;
			if (rudoNode == _manager.RudoTree.CurrentNode)
			{
				node.NodeFont = new Font(_treeView.Font, FontStyle.Bold);
				_treeView.SelectedNode = node;
			}
			foreach (RudoNode child in rudoNode.Children)
			{
				AddNode(node.Nodes, child);
			}
		}
	}
}
