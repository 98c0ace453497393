using System;
using System.Collections.Generic;
using System.Reflection;

namespace DaldeRix.Skins
{
	/// <summary>
	/// An opened skinnable application: its assembly and one instance of each of its skinnable
	/// forms. The main form is the first non-OSD form in the assembly's type order.
	/// </summary>
	public class SkinAppInfo
	{
		private string _fileName;
		private Assembly _assembly;
		private SkinForm[] _allForms;

		private SkinAppInfo()
		{
		}

		public string FileName
		{
			get { return _fileName; }
		}

		public Assembly Assembly
		{
			get { return _assembly; }
		}

		public SkinForm MainForm
		{
			get { return _allForms[0]; }
		}

		/// <summary>
		/// Every skinnable form, main form first.
		/// </summary>
		public SkinForm[] AllForms
		{
			get { return _allForms; }
		}

		/// <summary>
		/// The OSD forms when osd is true, else the other forms (main form first).
		/// </summary>
		public SkinForm[] GetForms(bool osd)
		{
			List<SkinForm> forms = new List<SkinForm>();
			foreach (SkinForm form in _allForms)
			{
				if ((form is OSDForm) == osd)
				{
					forms.Add(form);
				}
			}
			return forms.ToArray();
		}

		/// <summary>
		/// Loads the application and creates every public SkinForm it declares that has a public
		/// parameterless constructor. Any failure is thrown as SkinApplicationException.
		/// </summary>
		public static SkinAppInfo Create(string fileName)
		{
			List<SkinForm> forms = new List<SkinForm>();
			Assembly assembly;
			try
			{
				assembly = Assembly.LoadFrom(fileName);
				foreach (Type type in assembly.GetTypes())
				{
					if (type.IsPublic && !type.IsAbstract && typeof(SkinForm).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
					{
						SkinForm form = (SkinForm)Activator.CreateInstance(type);
						if (form is OSDForm || forms.Exists(f => !(f is OSDForm)))
						{
							forms.Add(form);
						}
						else
						{
							forms.Insert(0, form);
						}
					}
				}
			}
			catch (Exception error)
			{
				throw new SkinApplicationException("'" + fileName + "' cannot be opened as a skinnable application: " + error.Message, error);
			}
			if (forms.Count == 0 || forms[0] is OSDForm)
			{
				throw new SkinApplicationException("'" + fileName + "' has no skinnable main form.");
			}

			SkinAppInfo appInfo = new SkinAppInfo();
			appInfo._fileName = fileName;
			appInfo._assembly = assembly;
			appInfo._allForms = forms.ToArray();
			return appInfo;
		}
	}
}
