namespace DaldeRix.SkinEditor.Properties
{
	/// <summary>
	/// The editor's images, read from Resources.resx.
	/// </summary>
	internal class Resources
	{
		private static System.Resources.ResourceManager _resourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (_resourceManager == null)
				{
					_resourceManager = new System.Resources.ResourceManager("DaldeRix.SkinEditor.Properties.Resources", typeof(Resources).Assembly);
				}
				return _resourceManager;
			}
		}

		internal static System.Drawing.Bitmap minus
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("minus"); }
		}

		internal static System.Drawing.Bitmap pluse
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pluse"); }
		}

		internal static System.Drawing.Bitmap BringToFront
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BringToFront"); }
		}

		internal static System.Drawing.Bitmap SendToFront
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SendToFront"); }
		}

		internal static System.Drawing.Bitmap Cut
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cut"); }
		}

		internal static System.Drawing.Bitmap Paste
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Paste"); }
		}

		internal static System.Drawing.Bitmap Delete
		{
			get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete"); }
		}
	}
}
