using System;

namespace DaldeRix.Skins
{
	/// <summary>
	/// The screen an OSD skin is made for. GUI skins use Undefined.
	/// </summary>
	public class SkinDefinition
	{
		public static readonly SkinDefinition Undefined = new SkinDefinition("Undefined");
		public static readonly SkinDefinition Default = new SkinDefinition("Default");
		public static readonly SkinDefinition[] All = new SkinDefinition[] { Undefined, Default, new SkinDefinition("SD"), new SkinDefinition("HD") };

		private readonly string _name;

		private SkinDefinition(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Finds a definition by name without regard to case; null or an unknown name gives Undefined.
		/// </summary>
		public static SkinDefinition GetByName(string name)
		{
			foreach (SkinDefinition definition in All)
			{
				if (String.Compare(definition.Name, name, true) == 0)
				{
					return definition;
				}
			}
			return Undefined;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
