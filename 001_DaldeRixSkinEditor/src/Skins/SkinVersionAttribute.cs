using System;
using System.Reflection;

namespace DaldeRix.Skins
{
	/// <summary>
	/// Declares on an application assembly the skin version it takes for a mode ("GUI" or "OSD").
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class SkinVersionAttribute : Attribute
	{
		private readonly string _mode;
		private readonly int _majorVersion;
		private readonly int _minorVersion;

		public SkinVersionAttribute(string mode, int majorVersion, int minorVersion)
		{
			_mode = mode;
			_majorVersion = majorVersion;
			_minorVersion = minorVersion;
		}

		/// <summary>
		/// The version the assembly declares for the mode (compared without regard to case);
		/// 0.0 when it declares none.
		/// </summary>
		public static SkinVersion GetVersion(Assembly assembly, string mode)
		{
			foreach (SkinVersionAttribute attribute in assembly.GetCustomAttributes(typeof(SkinVersionAttribute), false))
			{
				if (String.Compare(attribute._mode, mode, true) == 0)
				{
					return new SkinVersion(attribute._majorVersion, attribute._minorVersion);
				}
			}
			return new SkinVersion(0, 0);
		}
	}
}
