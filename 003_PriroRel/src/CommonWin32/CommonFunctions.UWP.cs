/*
 * Works out where a desktop build of the app lives and where it keeps its data. The root folder
 * and executable path come from the executing assembly's location, and command-line arguments are
 * returned without the program name. The data folder is picked by the installation mode that
 * InstallationIni reports for a root folder: common or per-user application data, a configured
 * path, or a portable "data" folder beside the program. LookApplicationDataPath applies this to
 * the app's own root. TryFindProgDVBPath applies it to an install folder read from the registry.
 */
using CPC.PlatformDepended;
using System;
namespace CommonWin32
{
    public class CommonFunctions
    {
        public static string GetMyRootPath()
        {
            string fileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The trailing separator lets callers append folder names directly, as in datapath +
            // "Record".
            string approot = System.IO.Path.GetDirectoryName(fileName) + System.IO.Path.DirectorySeparatorChar;
            return approot;
        }

        public static string GetMyExeName()
        {
            string p = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Only the last three characters are swapped, so "C:\app\Prog.dll" becomes
            // "C:\app\Prog.exe"; any other extension is returned unchanged.
            if (System.IO.Path.GetExtension(p).ToLower() == ".dll")
                p = p.Substring(0, p.Length - 3) + "exe";
            return p;
        }
        public static string[] GetCommandLineArgsWithoutApp()
        {
            string[] argsf = Environment.GetCommandLineArgs();
            // Element 0 is the program itself, so one element or fewer yields an empty array,
            // never null.
            if (argsf.Length <= 1)
                return new string[0];
            string[] args2 = new string[argsf.Length - 1];
            Array.Copy(argsf, 1, args2, 0, args2.Length);
            return args2;
        }

        public static string LookApplicationDataPath()
        {
            string approot = CommonFunctions.GetMyRootPath();
            string datapath = DetectProgDVBDataFolder(approot);

            try
            {
                // CreateDirectory does nothing for folders that already exist; any failure is
                // swallowed, so the data path is returned even if the subfolders could not be
                // made.
                System.IO.Directory.CreateDirectory(datapath + "Record");
                System.IO.Directory.CreateDirectory(datapath + "ts");
                System.IO.Directory.CreateDirectory(datapath + "Channels");
            }
            catch { }
            return datapath;
        }

        static string DetectProgDVBDataFolder(string approot)
        {
            // for first time use All User
            InstallationIni.EDataFolderMode m = InstallationIni.GetDataPathMode(approot);
            string acp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The all-users path is built up front because ParamPath uses it as a default and
            // Portable falls back to it.
            string appAll = acp + System.IO.Path.DirectorySeparatorChar + CPC.Customization.GlobalCPC.AppFolderName + System.IO.Path.DirectorySeparatorChar;
            switch (m)
            {
                case InstallationIni.EDataFolderMode.AllUsers:
                    return appAll;
                case InstallationIni.EDataFolderMode.PerUser:
                    {
                        string approotU = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                        string appPerUser = approotU + System.IO.Path.DirectorySeparatorChar + CPC.Customization.GlobalCPC.AppFolderName + System.IO.Path.DirectorySeparatorChar;
                        return appPerUser;
                    }
                case InstallationIni.EDataFolderMode.ParamPath:
                    return InstallationIni.ReadDataFolder(approot, appAll);
                case InstallationIni.EDataFolderMode.Portable:
                    {
                        try
                        {
                            string dp = System.IO.Path.Combine(approot, "data");
                            // On the first portable run the folder is created and existing data
                            // files are moved into it from the program folder; errors there are
                            // ignored and the new path is still returned.
                            if (!System.IO.Directory.Exists(dp))
                                try
                                {
                                    System.IO.Directory.CreateDirectory(dp);
                                    Tools.ExportImport.MoveDataFiles(
                                        new NoPCLImp.PclFolderImp(approot),
                                        new NoPCLImp.PclFolderImp(dp)
                                        );
                                }
                                catch { }
                            else
                            {
                                // A probe file is rewritten to prove the folder is writable; if
                                // that throws, the outer catch switches the stored mode to
                                // AllUsers and returns the all-users path.
                                string p = System.IO.Path.Combine(dp + System.IO.Path.DirectorySeparatorChar, "test.file");
                                if (System.IO.File.Exists(p))
                                    System.IO.File.Delete(p);
                                System.IO.File.WriteAllText(p, "test");
                            }
                            return dp + System.IO.Path.DirectorySeparatorChar;
                        }
                        catch
                        {
                            InstallationIni.SetDataPathMode(InstallationIni.EDataFolderMode.AllUsers);
                            return appAll;
                        }
                    }
                default:
                    return "!error";
            }
        }

        public static void OpenMDFolder(string folder)
        {
            try
            {
                // The null-conditional Dispose releases the process handle straight away; if the
                // launch fails the user hears an error beep instead.
                System.Diagnostics.Process.Start("explorer.exe", folder)?.Dispose();
            }
            catch { SystemFunctions.ErrorBeep(); }
        }

        public static string TryFindProgDVBPath()
        {
            try
            {
                string p = "";
                // ProgDvb server always used program path as data path
                // if default folder for program is Windows folder then
                // data path is initial default All User folder
                try
                {
                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\ProgDVB"))
                        if (key != null)
                            p = key.GetValue("InstallDir") as string;
                }
                catch { }
                // The second uninstall key is read only when the first gave no install folder.
                if (string.IsNullOrEmpty(p))
                    try
                    {
                        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\ProgTV"))
                            if (key != null)
                                p = key.GetValue("InstallDir") as string;
                    }
                    catch { }
                // Null means no install folder was found; the outer catch returns an empty string
                // for any other failure, so callers must handle both.
                if (string.IsNullOrEmpty(p) || !System.IO.Directory.Exists(p))
                    return null;
                // The install folder stands in as the root, so that install's own data-folder mode
                // decides the result.
                return DetectProgDVBDataFolder(p);
            }
            catch { return ""; }
        }
    }
}
