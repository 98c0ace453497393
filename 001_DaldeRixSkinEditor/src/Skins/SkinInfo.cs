using System.Drawing;

namespace DaldeRix.Skins
{
	/// <summary>
	/// Header of a skin file.
	/// </summary>
	public class SkinInfo
	{
		private string _mode;
		private string _definition;
		private string _applicationVersion;
		private string _interfaceVersion;
		private int _majorVersion;
		private int _minorVersion;
		private Image _screenShot;

		/// <summary>
		/// "GUI" or "OSD".
		/// </summary>
		public string Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		/// <summary>
		/// Name of the SkinDefinition the skin was made for.
		/// </summary>
		public string Definition
		{
			get { return _definition; }
			set { _definition = value; }
		}

		/// <summary>
		/// Full name of the application assembly.
		/// </summary>
		public string ApplicationVersion
		{
			get { return _applicationVersion; }
			set { _applicationVersion = value; }
		}

		/// <summary>
		/// Full name of the editor assembly that saved the skin.
		/// </summary>
		public string InterfaceVersion
		{
			get { return _interfaceVersion; }
			set { _interfaceVersion = value; }
		}

		public int MajorVersion
		{
			get { return _majorVersion; }
			set { _majorVersion = value; }
		}

		public int MinorVersion
		{
			get { return _minorVersion; }
			set { _minorVersion = value; }
		}

		public Image ScreenShot
		{
			get { return _screenShot; }
			set { _screenShot = value; }
		}
	}
}
