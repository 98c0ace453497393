using System.Collections.Generic;

namespace DaldeRix.Skins
{
	/// <summary>
	/// What a skin changes on one control of a form (or on the form itself).
	/// </summary>
	public class SkinComponent
	{
		private string _name;
		private string _parentName;
		private string _typeName;
		private int _childIndex = -1;
		private bool _added;
		private bool _deleted;
		private Dictionary<string, object> _properties = new Dictionary<string, object>();

		/// <summary>
		/// Control.Name; the form itself is the component named as the form.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Name of the parent control; null for the form itself.
		/// </summary>
		public string ParentName
		{
			get { return _parentName; }
			set { _parentName = value; }
		}

		/// <summary>
		/// Assembly-qualified type name, used to create an added component.
		/// </summary>
		public string TypeName
		{
			get { return _typeName; }
			set { _typeName = value; }
		}

		/// <summary>
		/// Index in the parent's Controls; -1 leaves the order unchanged.
		/// </summary>
		public int ChildIndex
		{
			get { return _childIndex; }
			set { _childIndex = value; }
		}

		public bool Added
		{
			get { return _added; }
			set { _added = value; }
		}

		public bool Deleted
		{
			get { return _deleted; }
			set { _deleted = value; }
		}

		/// <summary>
		/// Skinned property name to value.
		/// </summary>
		public Dictionary<string, object> Properties
		{
			get { return _properties; }
		}
	}
}
