// Stand-in for the skinnable application that the skin editor opens: it shows its main window,
// skinned with the skin file named on the command line (a path, or a file in Skins/ beside the
// program).
using System;
using System.IO;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace SkinApplication
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			MainWindow mainWindow = new MainWindow();
			if (args.Length > 0)
			{
				string fileName = args[0];
				if (!File.Exists(fileName))
				{
					fileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Skins"), args[0]);
				}
				SkinInfo info = null;
				SkinObjectCollection.LoadFrom(fileName, ref info, false).ApplyTo(mainWindow);
			}
			Application.Run(mainWindow);
		}
	}
}
