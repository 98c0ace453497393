using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DaldeRix.SkinEditor.Design
{
	/// <summary>
	/// One control of a hosted form (or the form itself). It remembers where the control stood in
	/// the application and the original value of every property changed since, so that the skin
	/// holds only the differences and the form can be put back.
	/// </summary>
	public class ComponentHost
	{
		private FormHost _formHost;
		private Control _control;
		private bool _added;
		private bool _deleted;
		private Control _originalParent;
		private int _originalIndex;
		private Dictionary<string, object> _originalValues = new Dictionary<string, object>();

		internal ComponentHost(FormHost formHost, Control control, bool added)
		{
			_formHost = formHost;
			_control = control;
			_added = added;
			_originalParent = control.Parent;
			_originalIndex = IndexOf(control);
		}

		#region Properties

		public string Name
		{
			get { return _control.Name; }
		}

		public Type Type
		{
			get { return _control.GetType(); }
		}

		public object Component
		{
			get { return _control; }
		}

		internal Control Control
		{
			get { return _control; }
		}

		internal FormHost FormHost
		{
			get { return _formHost; }
			set { _formHost = value; }
		}

		internal bool Added
		{
			get { return _added; }
		}

		internal bool Deleted
		{
			get { return _deleted; }
			set { _deleted = value; }
		}

		internal Control OriginalParent
		{
			get { return _originalParent; }
		}

		internal Dictionary<string, object> OriginalValues
		{
			get { return _originalValues; }
		}

		private bool IsRoot
		{
			get { return _control is Form; }
		}

		/// <summary>
		/// Only containers take pasted or added components.
		/// </summary>
		internal bool IsContainer
		{
			get { return !_deleted && (_control is ScrollableControl || _control is GroupBox); }
		}

		/// <summary>
		/// Differs from the application: deleted, moved or with a changed property.
		/// </summary>
		internal bool Changed
		{
			get
			{
				if (_deleted || (!IsRoot && (_control.Parent != _originalParent || IndexOf(_control) != _originalIndex)))
				{
					return true;
				}
				foreach (KeyValuePair<string, object> value in _originalValues)
				{
					if (!Equals(GetValue(value.Key), value.Value))
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool CanCopyProperties
		{
			get { return !_deleted; }
		}

		public bool CanApplyProperties
		{
			get { return !_deleted; }
		}

		public bool CanCut
		{
			get { return !IsRoot && !_deleted; }
		}

		public bool CanDelete
		{
			get { return !IsRoot && !_deleted; }
		}

		public bool CanBringToFront
		{
			get { return !IsRoot && !_deleted && IndexOf(_control) > 0; }
		}

		public bool CanSendToBack
		{
			get { return !IsRoot && !_deleted && IndexOf(_control) < _control.Parent.Controls.Count - 1; }
		}

		/// <summary>
		/// The application finds its own components by name, so only added ones can be renamed.
		/// </summary>
		public bool CanRename
		{
			get { return _added && !_deleted; }
		}

		public bool CanRestore
		{
			get { return !_added && Changed; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A cut component goes into another container of its own form; one added by the skin may
		/// also go to another form.
		/// </summary>
		public bool CanPaste(ComponentHost cut)
		{
			return cut != null && IsContainer && cut.Control.Parent != null && cut != this && !cut.Control.Contains(_control)
				&& (cut.FormHost == _formHost || cut.Added);
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// The properties a skin can change: browsable and writable ones.
		/// </summary>
		internal static List<PropertyDescriptor> GetProperties(object component)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(component, new Attribute[] { BrowsableAttribute.Yes }))
			{
				if (!descriptor.IsReadOnly)
				{
					properties.Add(descriptor);
				}
			}
			return properties;
		}

		internal object GetValue(string name)
		{
			return TypeDescriptor.GetProperties(_control)[name].GetValue(_control);
		}

		internal void SetValue(string name, object value)
		{
			Remember(name, GetValue(name));
			TypeDescriptor.GetProperties(_control)[name].SetValue(_control, value);
		}

		/// <summary>
		/// Keeps the value a property had before its first change.
		/// </summary>
		internal void Remember(string name, object original)
		{
			if (!_originalValues.ContainsKey(name))
			{
				_originalValues[name] = original;
			}
		}

		/// <summary>
		/// Puts the component back where and as the application had it.
		/// </summary>
		internal void Restore()
		{
			if (!IsRoot)
			{
				_originalParent.Controls.Add(_control);
				_originalParent.Controls.SetChildIndex(_control, _originalIndex);
			}
			_deleted = false;
			foreach (KeyValuePair<string, object> value in _originalValues)
			{
				TypeDescriptor.GetProperties(_control)[value.Key].SetValue(_control, value.Value);
			}
		}

		internal ComponentState GetState(ICollection<string> names)
		{
			ComponentState state = new ComponentState();
			state.Parent = _control.Parent;
			state.Index = IndexOf(_control);
			state.Deleted = _deleted;
			foreach (string name in names)
			{
				state.Values[name] = GetValue(name);
			}
			return state;
		}

		internal void SetState(ComponentState state)
		{
			_deleted = state.Deleted;
			if (!IsRoot && state.Parent == null && _control.Parent != null)
			{
				_control.Parent.Controls.Remove(_control);
			}
			else if (!IsRoot && state.Parent != null)
			{
				state.Parent.Controls.Add(_control);
				state.Parent.Controls.SetChildIndex(_control, state.Index);
			}
			foreach (KeyValuePair<string, object> value in state.Values)
			{
				if (!Equals(GetValue(value.Key), value.Value))
				{
					TypeDescriptor.GetProperties(_control)[value.Key].SetValue(_control, value.Value);
				}
			}
		}

		private static int IndexOf(Control control)
		{
			return control.Parent == null ? -1 : control.Parent.Controls.GetChildIndex(control);
		}

		#endregion

		/// <summary>
		/// Place and property values of a component at one moment, for undo and redo.
		/// </summary>
		internal class ComponentState
		{
			public Control Parent;
			public int Index;
			public bool Deleted;
			public Dictionary<string, object> Values = new Dictionary<string, object>();
		}
	}
}
