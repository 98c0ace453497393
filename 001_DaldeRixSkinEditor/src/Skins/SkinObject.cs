/*
 * Replays a form's skin onto a live form. Each component, in list order, is looked up by name,
 * created if it was added, removed if deleted, moved under its recorded parent, given its recorded
 * property values and put at its child index. Order matters, because an added container must come
 * before the components placed inside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DaldeRix.Skins
{
	/// <summary>
	/// The skin of one form: its changed components in the order they are applied.
	/// </summary>
	public class SkinObject
	{
		private string _formName;
		private List<SkinComponent> _components = new List<SkinComponent>();

		/// <summary>
		/// Type name of the form (form.GetType().Name).
		/// </summary>
		public string FormName
		{
			get { return _formName; }
			set { _formName = value; }
		}

		public List<SkinComponent> Components
		{
			get { return _components; }
		}

		public void ApplyTo(Form form)
		{
			foreach (SkinComponent component in _components)
			{
				Control control = FindControl(form, component.Name);
				Control parent = component.ParentName == null ? null : FindControl(form, component.ParentName);
				// A control is created only when none has that name and its parent exists;
				// Type.GetType with true throws when the type name cannot be resolved.
				if (control == null && component.Added && parent != null)
				{
					control = (Control)Activator.CreateInstance(Type.GetType(component.TypeName, true));
					control.Name = component.Name;
					parent.Controls.Add(control);
				}
				if (control == null)
				{
					continue;
				}
				if (component.Deleted)
				{
					if (control.Parent != null)
					{
						control.Parent.Controls.Remove(control);
					}
					continue;
				}
				// A component moved to another container comes back under its new parent.
				if (parent != null && control.Parent != parent)
				{
					parent.Controls.Add(control);
				}

				PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(control);
				foreach (KeyValuePair<string, object> property in component.Properties)
				{
					// Property names the control lacks are skipped without error.
					PropertyDescriptor descriptor = descriptors[property.Key];
					if (descriptor != null)
					{
						descriptor.SetValue(control, property.Value);
					}
				}
				// The index is applied last, after any move, so it counts within the new parent.
				if (component.ChildIndex >= 0 && control.Parent != null)
				{
					control.Parent.Controls.SetChildIndex(control, component.ChildIndex);
				}
			}
		}

		private static Control FindControl(Form form, string name)
		{
			if (name == form.Name)
			{
				return form;
			}
			// The search covers all nested controls and takes the first match when names repeat.
			Control[] found = form.Controls.Find(name, true);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
