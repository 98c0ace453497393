using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DaldeRix.Skins;

namespace DaldeRix.SkinEditor
{
	static class Program
	{
		/// <summary>
		/// Starts the editor in multi mode. The application named by the DefaultApplication
		/// setting (a path to its .exe, relative to the editor's folder) is opened at start-up; a
		/// skin given on the command line is then opened by MainForm.
		/// </summary>
		[STAThread]
		static void Main()
		{
			MainForm mainForm = new MainForm();
			mainForm.MultyMode = true;
			string application = ConfigurationManager.AppSettings["DefaultApplication"];
			if (!String.IsNullOrEmpty(application))
			{
				try
				{
					mainForm.DefaultSkinAppInfo = SkinAppInfo.Create(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, application)));
				}
				catch (SkinApplicationException)
				{
				}
			}
			Application.Run(mainForm);
		}
	}
}
