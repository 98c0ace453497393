namespace DaldeRix.Skins
{
	/// <summary>
	/// Skin version an application declares for one mode.
	/// </summary>
	public class SkinVersion
	{
		private readonly int _majorVersion;
		private readonly int _minorVersion;

		internal SkinVersion(int majorVersion, int minorVersion)
		{
			_majorVersion = majorVersion;
			_minorVersion = minorVersion;
		}

		public int MajorVersion
		{
			get { return _majorVersion; }
		}

		public int MinorVersion
		{
			get { return _minorVersion; }
		}
	}
}
