/*
 * Provides Windows file locations. Construction hooks a UTF-8 text writer into the file layer. The
 * app data path is resolved once and kept in _DataPath. Folder types map to user special folders.
 * The default record folder comes from a one-time content check cached in _OldFodlersCheck, so
 * later calls on the same instance reuse the first answer.
 */
using BaseEngine;
using CommonWin32;
using CPC.Engines;
using CPC.Engines.Settings;
using CPC.PlatformDepended;
using NoPCL;
using NoPCLImp;
using System;
using System.Collections.Generic;
using System.IO;
using Tools;
using UIC.LifeCycle;

namespace AlneTia
{
    class Win32FileSystem : IFileSystem
	{
		const string SubFolderName = "ProgTV";
		string _DataPath = "";

        #region IFileSystem
        public Win32FileSystem()
        {
            InitFileSystem();
        }
        public static void InitFileSystem()
        {
            NoPLCImpementation.Init(null);
            NoPCLImp.PclFileImp.SaveTextProc = iOsSimpleSaveTextProc;
        }

        /// <summary>
        /// Writes text as UTF-8, appending or truncating by isAppnedOrNew. The byte-order mark is
        /// written only when the stream is empty, so appending to an existing file never puts a
        /// mark mid-file. Errors are logged, not thrown.
        /// </summary>
        private static void iOsSimpleSaveTextProc(string fname, string text, bool isAppnedOrNew)
        {
            try
            {
                using (FileStream sw = new FileStream(fname, isAppnedOrNew ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                        if(sw.Length==0)
                            sw.Write(new byte[] { 0xEF, 0xBB, 0xBF }, 0, 3);                        
                            byte[] bt = System.Text.Encoding.UTF8.GetBytes(text);
                            sw.Write(bt, 0, bt.Length);                   
                }

            }
            catch (Exception ex)
            {
                CPC.UILog.Log("Write config " + fname + " error. " + ex.ToString());
            }
        }

        /// <summary>
        /// The primary folder comes first, then the second. Empty settings are skipped, so the list
        /// can be empty.
        /// </summary>
        public override List<string> GetRecordDirectories()
        {
            List<string> ret = new List<string>();
            var set = EnginesSettings.Record;
            if (!string.IsNullOrEmpty(set.m_Folder))
                ret.Add(set.m_Folder);
            if (!string.IsNullOrEmpty(set.m_SecondFolder))
                ret.Add(set.m_SecondFolder);
            return ret;
        }

        public override string GetRecordDirectoryAndAsk()
        {
            return base.GetRecordDirectoryAndAsk();
        }
		public override PclFolder GetDefaultAppDataFolder()
		{
            // Resolved on the first call: a forced data folder from the app parameters wins over
            // the looked-up application data path. If the result is empty, the lookup repeats on
            // the next call.
            if (_DataPath == "")
            {
                lock (_DataPath)
                {
                    if (AppParamsProcessor._m.ForceDataFolder != null)
                    {
                        _DataPath = AppParamsProcessor._m.ForceDataFolder;
                    }
                    else
                        _DataPath = CommonWin32.CommonFunctions.LookApplicationDataPath();
                }
            }

            return new PclFolderImp(_DataPath);
		}
		public override string[] GetRootFolders()
		{
			return Directory.GetLogicalDrives();
		}
		/// <summary>
		/// Types not listed return an empty string. Recrod goes through the record-folder choice
		/// below.
		/// </summary>
		public override string GetDefaultFolder(IFileSystem.EFolderType eFolderType)
		{
			switch (eFolderType)
			{
				case IFileSystem.EFolderType.Recrod:
					return GetDefaultRecordFolder();
				case IFileSystem.EFolderType.MusicType:
					return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
				case IFileSystem.EFolderType.VideoType:
					return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
				case IFileSystem.EFolderType.ImageType:
					return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			}
			return "";
		}
		private string GetDefaultRecordFolder()
		{
			// Portable installs check the Videos subfolder: content there gives 0 (use it), and
			// none gives 1 (use the app data Record folder). Other installs check app data Record:
			// content gives 1, and none gives 0. For example, a non-portable install with an empty
			// Record folder returns the Videos subfolder.
			var videosRecordFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyVideos), SubFolderName);
            if (InstallationIni.GetDataPathMode(CommonFunctions.GetMyRootPath()) == InstallationIni.EDataFolderMode.Portable)
            {
                if (_OldFodlersCheck < 0)
                {
                    _OldFodlersCheck = IsOldRecordFolderExists(videosRecordFolder) ? 0 : 1;
                }
            }
            var app = CPC.PlatformDepended.FileSystem.GetDefaultAppDataFolder();
            string testOldF = Path.Combine(app.GetPath(), "Record");
            if (_OldFodlersCheck < 0)
            {
                _OldFodlersCheck = IsOldRecordFolderExists(testOldF) ? 1 : 0;
            }
            if (_OldFodlersCheck != 0)
            {
                return testOldF;
            }
            return videosRecordFolder;
		}
		public override string GetDefaultScreenshotFolder()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), SubFolderName);
		}
        /// <summary>
        /// This is -1 until checked. After that, 0 selects the Videos subfolder and 1 selects the
        /// app data Record folder for the rest of this instance's life.
        /// </summary>
        int _OldFodlersCheck = -1;
        /// <summary>
        /// True when the folder exists and holds at least one subfolder or file. A missing or empty
        /// folder gives false.
        /// </summary>
        static bool IsOldRecordFolderExists(string path)
        {
            if (!Directory.Exists(path))
                return false;
            var dirs = Directory.GetDirectories(path);
            foreach (var dir in dirs)
            {
                return true;
            }
            var files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                return true;
            }
            return false;
        }
		public override string GetDefaultLogsFolder()
		{
			return null;
		}
		public override PclFolder GetDefaultChannelLogoFolder()
		{
            return (new PclFolderImp(CommonFunctions.GetMyRootPath())).OpenDirInfo("ChLogos");
		}

		public override string TryFindMeldaTraFolder()
		{
			return CommonFunctions.TryFindProgDVBPath();
		}

        #endregion
    }
}
