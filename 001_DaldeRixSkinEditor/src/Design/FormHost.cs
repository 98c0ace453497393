using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace DaldeRix.SkinEditor.Design
{
	/// <summary>
	/// Hosts one skinnable form of the application on a design page and performs the edit
	/// actions on its components. Every action is recorded in the manager's undo tree.
	/// </summary>
	public class FormHost
	{
		private FormHostManager _manager;
		private SkinForm _form;
		private PageControl _pageControl;
		private List<ComponentHost> _componentHosts = new List<ComponentHost>();
		private ComponentHost _selectedComponentHost = null;

		internal FormHost(FormHostManager manager, SkinForm form, SkinObject skin)
		{
			_manager = manager;
			_form = form;
			_form.TopLevel = false;
			AddComponentHosts(_form);
			_pageControl = new PageControl(this);
			// On the page before the page has a window: under Mono a form that is put into a window
			// once more gets a new one, and its controls' old windows stay drawn on the page.
			_form.Parent = _pageControl.Screen;
			if (skin != null)
			{
				LoadSkin(skin);
			}
		}

		#region Properties

		public string FormName
		{
			get { return _form.GetType().Name; }
		}

		public PageControl PageControl
		{
			get { return _pageControl; }
		}

		/// <summary>
		/// The component last selected on this form; null until the page is on its tab.
		/// </summary>
		public ComponentHost SelectedComponentHost
		{
			get { return _selectedComponentHost; }
			internal set { _selectedComponentHost = value; }
		}

		public ComponentHost CutComponent
		{
			get { return _manager.CutComponent; }
		}

		public Dictionary<string, object> CopiedProperties
		{
			get { return _manager.CopiedProperties; }
			set { _manager.CopiedProperties = value; }
		}

		internal List<ComponentHost> ComponentHosts
		{
			get { return _componentHosts; }
		}

		internal ComponentHost RootComponentHost
		{
			get { return _componentHosts[0]; }
		}

		#endregion

		#region Methods

		public bool ContainsComponentHost(ComponentHost componentHost)
		{
			return componentHost != null && _componentHosts.Contains(componentHost);
		}

		public ComponentHost GetComponentHost(string name)
		{
			foreach (ComponentHost componentHost in _componentHosts)
			{
				if (componentHost.Name == name)
				{
					return componentHost;
				}
			}
			return null;
		}

		public bool ExistName(string name)
		{
			return name != null && GetComponentHost(name) != null;
		}

		public void CopyProperties(ComponentHost componentHost)
		{
			if (componentHost == null || !componentHost.CanCopyProperties)
			{
				return;
			}
			Dictionary<string, object> properties = new Dictionary<string, object>();
			foreach (PropertyDescriptor descriptor in ComponentHost.GetProperties(componentHost.Control))
			{
				if (descriptor.ShouldSerializeValue(componentHost.Control))
				{
					properties[descriptor.Name] = descriptor.GetValue(componentHost.Control);
				}
			}
			CopiedProperties = properties;
		}

		/// <summary>
		/// Sets the copied values on the component, those of its properties that take them.
		/// </summary>
		public void ApplyProperties(ComponentHost componentHost)
		{
			if (componentHost == null || !componentHost.CanApplyProperties || CopiedProperties == null)
			{
				return;
			}
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (PropertyDescriptor descriptor in ComponentHost.GetProperties(componentHost.Control))
			{
				object value;
				if (CopiedProperties.TryGetValue(descriptor.Name, out value) && (value == null || descriptor.PropertyType.IsInstanceOfType(value)))
				{
					values[descriptor.Name] = value;
				}
			}
			Change(componentHost, "Apply properties to '" + componentHost.Name + "'", values.Keys, delegate
			{
				foreach (KeyValuePair<string, object> value in values)
				{
					componentHost.SetValue(value.Key, value.Value);
				}
			});
		}

		/// <summary>
		/// Marks the component to be moved by the next paste; null cancels.
		/// </summary>
		public void Cut(ComponentHost componentHost)
		{
			if (componentHost == null || componentHost.CanCut)
			{
				_manager.CutComponent = componentHost;
			}
		}

		/// <summary>
		/// Moves the cut component into the target, which may be on another form.
		/// </summary>
		public void PasteTo(ComponentHost target)
		{
			ComponentHost cut = CutComponent;
			if (target == null || !target.CanPaste(cut) || (cut.FormHost != this && ExistName(cut.Name)))
			{
				return;
			}
			FormHost from = cut.FormHost;
			Control control = cut.Control;
			Control oldParent = control.Parent;
			int oldIndex = oldParent.Controls.GetChildIndex(control);
			List<ComponentHost> moved = new List<ComponentHost>();
			foreach (ComponentHost componentHost in from.ComponentHosts)
			{
				if (componentHost == cut || control.Contains(componentHost.Control))
				{
					moved.Add(componentHost);
				}
			}
			MethodInvoker redo = delegate
			{
				Move(moved, from, this);
				target.Control.Controls.Add(control);
				target.Control.Controls.SetChildIndex(control, 0);
			};
			redo();
			_manager.CutComponent = null;
			_manager.Done("Move '" + cut.Name + "' to '" + target.Name + "'", redo, delegate
			{
				Move(moved, this, from);
				oldParent.Controls.Add(control);
				oldParent.Controls.SetChildIndex(control, oldIndex);
			});
		}

		public void Delete(ComponentHost componentHost)
		{
			if (componentHost == null || !componentHost.CanDelete)
			{
				return;
			}
			Change(componentHost, "Delete '" + componentHost.Name + "'", new string[0], delegate
			{
				componentHost.Control.Parent.Controls.Remove(componentHost.Control);
				componentHost.Deleted = true;
			});
		}

		public void BringToFront(ComponentHost componentHost)
		{
			if (componentHost != null && componentHost.CanBringToFront)
			{
				Change(componentHost, "Bring '" + componentHost.Name + "' to front", new string[0], componentHost.Control.BringToFront);
			}
		}

		public void SendToBack(ComponentHost componentHost)
		{
			if (componentHost != null && componentHost.CanSendToBack)
			{
				Change(componentHost, "Send '" + componentHost.Name + "' to back", new string[0], componentHost.Control.SendToBack);
			}
		}

		/// <summary>
		/// Puts the component back as the application has it, bringing back a deleted one.
		/// </summary>
		public void Restore(ComponentHost componentHost)
		{
			if (componentHost != null && componentHost.CanRestore)
			{
				Change(componentHost, "Restore '" + componentHost.Name + "'", new List<string>(componentHost.OriginalValues.Keys), componentHost.Restore);
			}
		}

		/// <summary>
		/// Creates a control of the type, with a free name, inside the parent.
		/// </summary>
		public void AddComponent(ComponentHost parent, Type type, Point location, Size size)
		{
			if (parent == null || !parent.IsContainer)
			{
				return;
			}
			Control control = (Control)Activator.CreateInstance(type);
			string prefix = Char.ToLower(type.Name[0]) + type.Name.Substring(1);
			int number = 1;
			while (ExistName(prefix + number))
			{
				number++;
			}
			control.Name = prefix + number;
			parent.Control.Controls.Add(control);
			control.BringToFront();
			ComponentHost componentHost = new ComponentHost(this, control, true);
			componentHost.SetValue("Location", location);
			componentHost.SetValue("Size", size);
			componentHost.SetValue("Text", control.Name);
			HookMouse(componentHost);
			_componentHosts.Add(componentHost);
			_manager.Done("Add '" + control.Name + "' to '" + parent.Name + "'", delegate
			{
				parent.Control.Controls.Add(control);
				control.BringToFront();
				_componentHosts.Add(componentHost);
			}, delegate
			{
				parent.Control.Controls.Remove(control);
				_componentHosts.Remove(componentHost);
			});
			_manager.Select(componentHost);
		}

		public void Rename(ComponentHost componentHost, string name)
		{
			if (componentHost == null || !componentHost.CanRename || String.IsNullOrEmpty(name) || ExistName(name))
			{
				return;
			}
			string oldName = componentHost.Name;
			MethodInvoker redo = delegate { componentHost.Control.Name = name; };
			redo();
			_manager.Done("Rename '" + oldName + "' to '" + name + "'", redo, delegate { componentHost.Control.Name = oldName; });
		}

		public void Refresh()
		{
			_pageControl.ShowSelection(_selectedComponentHost);
			_pageControl.Refresh();
		}

		/// <summary>
		/// A picture of the form scaled to the size.
		/// </summary>
		public Image GetScreenShot(Size size)
		{
			// Under Mono a modal dialog disables every open form, the editor's and the hosted ones:
			// they are drawn enabled, as the page shows them.
			Control editor = _form.TopLevelControl;
			bool editorEnabled = editor.Enabled;
			editor.Enabled = true;
			bool formEnabled = _form.Enabled;
			_form.Enabled = true;
			using (Bitmap bitmap = new Bitmap(_form.Width, _form.Height))
			{
				DrawControl(_form, bitmap, Point.Empty);
				_form.Enabled = formEnabled;
				editor.Enabled = editorEnabled;
				Bitmap screenShot = new Bitmap(size.Width, size.Height);
				using (Graphics graphics = Graphics.FromImage(screenShot))
				{
					graphics.DrawImage(bitmap, new Rectangle(Point.Empty, size));
				}
				return screenShot;
			}
		}

		/// <summary>
		/// Opens a new instance of the form with the current skin applied.
		/// </summary>
		public void ShowTestForm()
		{
			Form testForm = (Form)Activator.CreateInstance(_form.GetType());
			GetSkin().ApplyTo(testForm);
			_manager.AddTestForm(testForm);
			testForm.Show();
		}

		/// <summary>
		/// The differences from the application: the components in tree order, then the deleted
		/// ones.
		/// </summary>
		internal SkinObject GetSkin()
		{
			SkinObject skin = new SkinObject();
			skin.FormName = FormName;
			List<ComponentHost> ordered = new List<ComponentHost>();
			AddInTreeOrder(_form, ordered);
			foreach (ComponentHost componentHost in _componentHosts)
			{
				if (componentHost.Deleted && !componentHost.Added)
				{
					ordered.Add(componentHost);
				}
			}
			foreach (ComponentHost componentHost in ordered)
			{
				if (!componentHost.Added && !componentHost.Changed)
				{
					continue;
				}
				Control control = componentHost.Control;
				SkinComponent component = new SkinComponent();
				component.Name = componentHost.Name;
				component.Added = componentHost.Added;
				component.Deleted = componentHost.Deleted;
				if (componentHost.Deleted)
				{
					component.ParentName = componentHost.OriginalParent.Name;
				}
				else if (!(control is Form))
				{
					component.ParentName = control.Parent.Name;
					component.ChildIndex = control.Parent.Controls.GetChildIndex(control);
				}
				if (componentHost.Added)
				{
					component.TypeName = control.GetType().AssemblyQualifiedName;
				}
				foreach (KeyValuePair<string, object> original in componentHost.OriginalValues)
				{
					object value = componentHost.GetValue(original.Key);
					if (!componentHost.Deleted && (componentHost.Added || !Equals(value, original.Value)))
					{
						component.Properties[original.Key] = value;
					}
				}
				skin.Components.Add(component);
			}
			return skin;
		}

		/// <summary>
		/// Puts the form back as the application has it.
		/// </summary>
		internal void RestoreForm()
		{
			for (int i = _componentHosts.Count - 1; i >= 0; i--)
			{
				if (_componentHosts[i].Added)
				{
					_componentHosts[i].Control.Parent = null;
					_componentHosts.RemoveAt(i);
				}
			}
			foreach (ComponentHost componentHost in _componentHosts)
			{
				componentHost.Restore();
			}
		}

		/// <summary>
		/// Puts the form back, then applies the skin (if any) and takes the components it adds or
		/// deletes.
		/// </summary>
		internal void LoadSkin(SkinObject skin)
		{
			RestoreForm();
			if (skin == null)
			{
				return;
			}
			foreach (SkinComponent component in skin.Components)
			{
				ComponentHost componentHost = GetComponentHost(component.Name);
				if (componentHost != null)
				{
					foreach (string name in component.Properties.Keys)
					{
						componentHost.Remember(name, componentHost.GetValue(name));
					}
				}
			}
			skin.ApplyTo(_form);
			foreach (SkinComponent component in skin.Components)
			{
				ComponentHost componentHost = GetComponentHost(component.Name);
				Control[] found = _form.Controls.Find(component.Name, true);
				if (componentHost == null && component.Added && found.Length > 0)
				{
					componentHost = new ComponentHost(this, found[0], true);
					foreach (KeyValuePair<string, object> property in component.Properties)
					{
						componentHost.Remember(property.Key, property.Value);
					}
					HookMouse(componentHost);
					_componentHosts.Add(componentHost);
				}
				if (componentHost != null && component.Deleted)
				{
					componentHost.Deleted = true;
				}
			}
		}

		/// <summary>
		/// Shows the form on the page; the form's own component becomes the selected one.
		/// </summary>
		internal void ShowForm()
		{
			_form.Location = new Point(8, 8);
			_form.Visible = true;
			_selectedComponentHost = RootComponentHost;
		}

		/// <summary>
		/// Takes the form off the page, as the application has it.
		/// </summary>
		internal void Detach()
		{
			RestoreForm();
			_form.Visible = false;
			_form.Parent = null;
		}

		private void Change(ComponentHost componentHost, string comment, ICollection<string> names, MethodInvoker change)
		{
			ComponentHost.ComponentState before = componentHost.GetState(names);
			change();
			ComponentHost.ComponentState after = componentHost.GetState(names);
			_manager.Done(comment, delegate { componentHost.SetState(after); }, delegate { componentHost.SetState(before); });
		}

		private void AddComponentHosts(Control control)
		{
			ComponentHost componentHost = new ComponentHost(this, control, false);
			_componentHosts.Add(componentHost);
			HookMouse(componentHost);
			foreach (Control child in control.Controls)
			{
				AddComponentHosts(child);
			}
		}

		private void AddInTreeOrder(Control control, List<ComponentHost> ordered)
		{
			foreach (ComponentHost componentHost in _componentHosts)
			{
				if (componentHost.Control == control)
				{
					ordered.Add(componentHost);
					foreach (Control child in control.Controls)
					{
						AddInTreeOrder(child, ordered);
					}
				}
			}
		}

		private void HookMouse(ComponentHost componentHost)
		{
			componentHost.Control.MouseDown += delegate
			{
				_manager.Select(componentHost);
			};
		}

		private static void Move(List<ComponentHost> componentHosts, FormHost from, FormHost to)
		{
			if (from == to)
			{
				return;
			}
			foreach (ComponentHost componentHost in componentHosts)
			{
				from.ComponentHosts.Remove(componentHost);
				to.ComponentHosts.Add(componentHost);
				componentHost.FormHost = to;
			}
		}

		/// <summary>
		/// Draws the control and, over it, its children from back to front.
		/// </summary>
		private static void DrawControl(Control control, Bitmap bitmap, Point offset)
		{
			using (Bitmap own = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(own, new Rectangle(Point.Empty, control.Size));
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.DrawImage(own, offset);
				}
			}
			// Children are placed from the client area, inside the border and title bar.
			int border = (control.Width - control.ClientSize.Width) / 2;
			Point client = new Point(offset.X + border, offset.Y + control.Height - control.ClientSize.Height - border);
			for (int i = control.Controls.Count - 1; i >= 0; i--)
			{
				Control child = control.Controls[i];
				if (child.Visible || !control.Visible)
				{
					DrawControl(child, bitmap, new Point(client.X + child.Left, client.Y + child.Top));
				}
			}
		}

		#endregion
	}
}
