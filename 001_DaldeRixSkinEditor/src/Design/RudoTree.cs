using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor.Design
{
	public class DoneEventArgs : EventArgs
	{
	}

	public delegate void DoneEventHandler(object sender, DoneEventArgs e);

	/// <summary>
	/// One state of the skin in the undo tree: the action that led to it from its parent and the
	/// way back.
	/// </summary>
	public class RudoNode
	{
		private string _comment;
		private RudoNode _parent;
		private List<RudoNode> _children = new List<RudoNode>();
		private RudoNode _redoNode;
		private MethodInvoker _redo;
		private MethodInvoker _undo;

		internal RudoNode(RudoNode parent, string comment, MethodInvoker redo, MethodInvoker undo)
		{
			_parent = parent;
			_comment = comment;
			_redo = redo;
			_undo = undo;
		}

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}

		public RudoNode Parent
		{
			get { return _parent; }
		}

		public List<RudoNode> Children
		{
			get { return _children; }
		}

		/// <summary>
		/// Branching history of edit actions ("rudo" = redo/undo). Redo follows the branch last
		/// visited from a node.
		/// </summary>
		internal RudoNode RedoNode
		{
			get { return _redoNode; }
			set { _redoNode = value; }
		}

		internal void Redo()
		{
			_redo();
		}

		internal void Undo()
		{
			_undo();
		}
	}

	/// <summary>
	/// Undo tree of the recorded edit actions. Every change of CurrentNode raises Done.
	/// </summary>
	public class RudoTree
	{
		private RudoNode _topNode;
		private RudoNode _currentNode;

		public event DoneEventHandler Done;

		public RudoTree()
		{
			_topNode = _currentNode = new RudoNode(null, "", null, null);
		}

		public RudoNode TopNode
		{
			get { return _topNode; }
		}

		public RudoNode CurrentNode
		{
			get { return _currentNode; }
		}

		public bool CanUndo
		{
			get { return _currentNode.Parent != null; }
		}

		public bool CanRedo
		{
			get { return _currentNode.RedoNode != null; }
		}

		public void Clear()
		{
			_topNode = _currentNode = new RudoNode(null, "", null, null);
			OnDone();
		}

		public void Undo()
		{
			if (CanUndo)
			{
				StepUp();
				OnDone();
			}
		}

		public void Redo()
		{
			if (CanRedo)
			{
				StepDown(_currentNode.RedoNode);
				OnDone();
			}
		}

		/// <summary>
		/// Records an action that has already been done as a new child of the current node.
		/// </summary>
		internal void Add(string comment, MethodInvoker redo, MethodInvoker undo)
		{
			RudoNode node = new RudoNode(_currentNode, comment, redo, undo);
			_currentNode.Children.Add(node);
			_currentNode.RedoNode = node;
			_currentNode = node;
			OnDone();
		}

		/// <summary>
		/// Undoes up to the common ancestor and redoes down to the node.
		/// </summary>
		internal void GoTo(RudoNode node)
		{
			List<RudoNode> path = new List<RudoNode>();
			for (RudoNode n = node; n != null; n = n.Parent)
			{
				path.Insert(0, n);
			}
			if (path[0] != _topNode || node == _currentNode)
			{
				return;
			}
			while (!path.Contains(_currentNode))
			{
				StepUp();
			}
			for (int i = path.IndexOf(_currentNode) + 1; i < path.Count; i++)
			{
				StepDown(path[i]);
			}
			OnDone();
		}

		private void StepUp()
		{
			RudoNode node = _currentNode;
			node.Undo();
			_currentNode = node.Parent;
			_currentNode.RedoNode = node;
		}

		private void StepDown(RudoNode node)
		{
			node.Redo();
			_currentNode.RedoNode = node;
			_currentNode = node;
		}

		private void OnDone()
		{
			if (Done != null)
			{
				Done(this, new DoneEventArgs());
			}
		}
	}
}
