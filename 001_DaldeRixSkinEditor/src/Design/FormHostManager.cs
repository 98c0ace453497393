using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace DaldeRix.SkinEditor.Design
{
	/// <summary>
	/// Owns the form hosts of the skin being edited, the undo tree, the definition and the test
	/// forms, and keeps the tree, combo, property grid and design pages on one selection.
	/// </summary>
	public class FormHostManager
	{
		private RudoTree _rudoTree = new RudoTree();
		private List<FormHost> _formHosts = new List<FormHost>();
		private List<Form> _testForms = new List<Form>();
		private SkinDefinition _definition = SkinDefinition.Undefined;
		private TreeView _treeView;
		private ComboBox _comboBox;
		private PropertyGrid _propertyGrid;
		private ComponentHost _selectedComponentHost;
		private ComponentHost _cutComponent;
		private Dictionary<string, object> _copiedProperties;
		private Dictionary<string, object> _gridValues = new Dictionary<string, object>();
		private bool _selecting = false;

		public event SelectedChangedEventHandler SelectedChanged;
		public event EventHandler NeedSave;
		public event EventHandler DefinitionChanged;

		#region Properties

		public RudoTree RudoTree
		{
			get { return _rudoTree; }
		}

		public SkinDefinition Definition
		{
			get { return _definition; }
		}

		internal List<FormHost> FormHosts
		{
			get { return _formHosts; }
		}

		internal ComponentHost CutComponent
		{
			get { return _cutComponent; }
			set { _cutComponent = value; }
		}

		internal Dictionary<string, object> CopiedProperties
		{
			get { return _copiedProperties; }
			set { _copiedProperties = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Takes the editor's TreeView, ComboBox and PropertyGrid and follows their selection and
		/// edits.
		/// </summary>
		public void AddService(Type serviceType, object service)
		{
			if (serviceType == typeof(TreeView))
			{
				_treeView = (TreeView)service;
				_treeView.AfterSelect += delegate(object sender, TreeViewEventArgs e) { Select((ComponentHost)e.Node.Tag); };
				// A right click selects its node before the context menu opens.
				_treeView.MouseDown += delegate(object sender, MouseEventArgs e)
				{
					TreeNode node = _treeView.GetNodeAt(e.Location);
					if (node != null)
					{
						_treeView.SelectedNode = node;
					}
				};
			}
			else if (serviceType == typeof(ComboBox))
			{
				_comboBox = (ComboBox)service;
				_comboBox.SelectedIndexChanged += delegate { Select((ComponentHost)_comboBox.SelectedItem); };
			}
			else if (serviceType == typeof(PropertyGrid))
			{
				_propertyGrid = (PropertyGrid)service;
				_propertyGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;
			}
		}

		/// <summary>
		/// Drops the hosts. Their forms belong to the application: they are put back as it has them
		/// and taken off their pages, not disposed.
		/// </summary>
		public void Clear()
		{
			CloseAllTestForm();
			foreach (FormHost formHost in _formHosts)
			{
				formHost.Detach();
			}
			_formHosts.Clear();
			_selectedComponentHost = null;
			_cutComponent = null;
			_copiedProperties = null;
		}

		/// <summary>
		/// One host per form, in the given order, each with its skin object applied.
		/// </summary>
		public FormHost[] CreateFormHosts(SkinForm[] forms, SkinObjectCollection skins)
		{
			foreach (SkinForm form in forms)
			{
				_formHosts.Add(new FormHost(this, form, skins == null ? null : skins.Find(form.GetType().Name)));
			}
			return _formHosts.ToArray();
		}

		public SkinObjectCollection GetSkins()
		{
			SkinObjectCollection skins = new SkinObjectCollection();
			foreach (FormHost formHost in _formHosts)
			{
				skins.Add(formHost.GetSkin());
			}
			return skins;
		}

		public void ChangeDefinition(SkinDefinition definition)
		{
			_definition = definition;
			if (DefinitionChanged != null)
			{
				DefinitionChanged(this, EventArgs.Empty);
			}
		}

		public FormHost GetFormHost(ComponentHost componentHost)
		{
			return componentHost == null ? null : componentHost.FormHost;
		}

		/// <summary>
		/// Makes the component the selected one on its page, in the tree, the combo and the grid.
		/// </summary>
		public void Select(ComponentHost componentHost)
		{
			if (componentHost == null || _selecting)
			{
				return;
			}
			_selecting = true;
			try
			{
				_selectedComponentHost = componentHost;
				FormHost formHost = componentHost.FormHost;
				formHost.SelectedComponentHost = componentHost;
				if (_treeView != null)
				{
					_treeView.SelectedNode = FindNode(_treeView.Nodes, componentHost);
				}
				if (_comboBox != null)
				{
					if (!_comboBox.Items.Contains(componentHost))
					{
						_comboBox.Items.Clear();
						_comboBox.Items.AddRange(formHost.ComponentHosts.ToArray());
					}
					_comboBox.SelectedItem = componentHost;
				}
				if (_propertyGrid != null)
				{
					_propertyGrid.SelectedObject = componentHost.Deleted ? null : componentHost.Component;
					_propertyGrid.Refresh();
					TakeGridValues();
				}
			}
			finally
			{
				_selecting = false;
			}
			if (SelectedChanged != null)
			{
				SelectedChanged(this, new SelectedChangedEventArgs(componentHost));
			}
			// After the event, which brings the component's page to the front.
			componentHost.FormHost.PageControl.ShowSelection(componentHost);
		}

		/// <summary>
		/// Rebuilds the tree: one root node per form, deleted components in grey. Selections the
		/// rebuild makes on its own are ignored.
		/// </summary>
		public void UpdateTreeView()
		{
			_selecting = true;
			_treeView.BeginUpdate();
			_treeView.Nodes.Clear();
			foreach (FormHost formHost in _formHosts)
			{
				AddNode(_treeView.Nodes, formHost.RootComponentHost);
			}
			_treeView.ExpandAll();
			_treeView.EndUpdate();
			_comboBox.Items.Clear();
			_selecting = false;
			if (_selectedComponentHost != null && FindNode(_treeView.Nodes, _selectedComponentHost) == null)
			{
				_selectedComponentHost = _selectedComponentHost.FormHost.RootComponentHost;
			}
			Select(_selectedComponentHost);
		}

		public void ResetSelectedProperty()
		{
			GridItem item = TopItem(_propertyGrid.SelectedGridItem);
			ComponentHost componentHost = _selectedComponentHost;
			if (item == null || item.PropertyDescriptor == null || componentHost == null)
			{
				return;
			}
			string name = item.PropertyDescriptor.Name;
			object oldValue = componentHost.GetValue(name);
			item.PropertyDescriptor.ResetValue(item.Parent.Value);
			RecordChange(componentHost, name, oldValue, "Reset");
		}

		public ToolStripMenuItem[] CreateAddItems(ComponentHost parent)
		{
			List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
			if (parent != null && parent.IsContainer)
			{
				foreach (Type type in new Type[] { typeof(Label), typeof(Button), typeof(Panel), typeof(PictureBox), typeof(TextBox), typeof(CheckBox) })
				{
					ToolStripMenuItem item = new ToolStripMenuItem(type.Name);
					item.Tag = type;
					items.Add(item);
				}
			}
			return items.ToArray();
		}

		public void CloseAllTestForm()
		{
			foreach (Form testForm in _testForms.ToArray())
			{
				testForm.Close();
			}
			_testForms.Clear();
		}

		/// <summary>
		/// Writes the skin as one file per form, named after the form.
		/// </summary>
		public void ExportToFolder(DirectoryInfo folder)
		{
			foreach (FormHost formHost in _formHosts)
			{
				SkinObjectCollection skins = new SkinObjectCollection();
				skins.Add(formHost.GetSkin());
				SkinInfo info = new SkinInfo();
				info.Definition = _definition.Name;
				skins.Save(Path.Combine(folder.FullName, formHost.FormName + ".xml"), info);
			}
		}

		/// <summary>
		/// Reads the files of such a folder into the forms of the same name, as one action.
		/// </summary>
		public void ImportFromFolder(DirectoryInfo folder)
		{
			SkinObjectCollection before = GetSkins();
			SkinObjectCollection after = new SkinObjectCollection();
			foreach (FormHost formHost in _formHosts)
			{
				string fileName = Path.Combine(folder.FullName, formHost.FormName + ".xml");
				if (File.Exists(fileName))
				{
					SkinInfo info = null;
					after.AddRange(SkinObjectCollection.LoadFrom(fileName, ref info, false));
				}
				else
				{
					after.Add(before.Find(formHost.FormName));
				}
			}
			MethodInvoker redo = delegate { LoadSkins(after); };
			redo();
			Done("Import from '" + folder.FullName + "'", redo, delegate { LoadSkins(before); });
		}

		/// <summary>
		/// Records an action already done, then brings the views up to date.
		/// </summary>
		internal void Done(string comment, MethodInvoker redo, MethodInvoker undo)
		{
			_rudoTree.Add(comment, delegate { redo(); UpdateTreeView(); }, delegate { undo(); UpdateTreeView(); });
			UpdateTreeView();
			if (NeedSave != null)
			{
				NeedSave(this, EventArgs.Empty);
			}
		}

		internal void AddTestForm(Form testForm)
		{
			_testForms.Add(testForm);
			testForm.FormClosed += delegate { _testForms.Remove(testForm); };
		}

		private void LoadSkins(SkinObjectCollection skins)
		{
			foreach (FormHost formHost in _formHosts)
			{
				formHost.LoadSkin(skins.Find(formHost.FormName));
			}
			_cutComponent = null;
		}

		private void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			string name = TopItem(e.ChangedItem).PropertyDescriptor.Name;
			RecordChange(_selectedComponentHost, name, _gridValues[name], "Change");
		}

		/// <summary>
		/// Records a property change already made on the component.
		/// </summary>
		private void RecordChange(ComponentHost componentHost, string name, object oldValue, string verb)
		{
			object newValue = componentHost.GetValue(name);
			componentHost.Remember(name, oldValue);
			Done(verb + " '" + componentHost.Name + "." + name + "'", delegate { componentHost.SetValue(name, newValue); }, delegate { componentHost.SetValue(name, oldValue); });
		}

		private void TakeGridValues()
		{
			_gridValues.Clear();
			if (_propertyGrid.SelectedObject != null)
			{
				foreach (PropertyDescriptor descriptor in ComponentHost.GetProperties(_propertyGrid.SelectedObject))
				{
					_gridValues[descriptor.Name] = descriptor.GetValue(_propertyGrid.SelectedObject);
				}
			}
		}

		/// <summary>
		/// The property of the component itself that a grid item (maybe a sub-property) belongs to.
		/// </summary>
		private static GridItem TopItem(GridItem item)
		{
			while (item != null && item.Parent != null && item.Parent.GridItemType == GridItemType.Property)
			{
				item = item.Parent;
			}
			return item;
		}

		/// <summary>
		/// Adds the component's node and, under it, those of its children; a deleted component
		/// stays under its original parent unless the skin had added it.
		/// </summary>
		private static void AddNode(TreeNodeCollection nodes, ComponentHost componentHost)
		{
			TreeNode node = nodes.Add(componentHost.Name);
			node.Tag = componentHost;
			if (componentHost.Deleted)
			{
				node.ForeColor = Color.Gray;
			}
			foreach (ComponentHost child in componentHost.FormHost.ComponentHosts)
			{
				Control parent = child.Deleted ? child.OriginalParent : child.Control.Parent;
				if (parent == componentHost.Control && !(child.Deleted && child.Added))
				{
					AddNode(node.Nodes, child);
				}
			}
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, ComponentHost componentHost)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == componentHost)
				{
					return node;
				}
				TreeNode found = FindNode(node.Nodes, componentHost);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		#endregion
	}
}
