/*
 * Checks the Windows platform services against real files, registry keys and environment
 * variables: where the data, record and logo folders resolve, how text is saved, and how
 * resources, localization, UI-thread calls, autostart, shortcuts and scheduler jobs behave.
 * FileSystemTests drives each case by writing Installation.ini into the program folder and
 * creating folders under it and under a per-instance temp folder. Its Dispose removes them and
 * resets the static start parameters and record settings, so no case sees another's setup.
 * Parallel runs are turned off for the assembly because those files and statics are shared.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using AlneTia;
using CommonWin32;
using CPC.Engines.Settings;
using CPC.PlatformDepended;
using NoPCLImp;
using PriroRel.PlatformDependedCode;
using UIC.LifeCycle;
using Xunit;

// The services share the application folder's Installation.ini and static registrations.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriroRel.Platform.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own temp folder and
    /// Dispose runs after each one.
    /// </summary>
    public class FileSystemTests : IDisposable
    {
        static readonly char S = Path.DirectorySeparatorChar;
        readonly string _Root = CommonFunctions.GetMyRootPath();
        /// <summary>
        /// The folder name contains a space and ends with a separator, which the expected paths
        /// below rely on.
        /// </summary>
        readonly string _Tmp = Path.Combine(Path.GetTempPath(), "prirorel data " + Guid.NewGuid().ToString("N")) + S;

        /// <summary>
        /// Overwrites any earlier content, so each call sets the whole installation configuration.
        /// </summary>
        void Ini(string text) { File.WriteAllText(_Root + "Installation.ini", text); }

        public void Dispose()
        {
            File.Delete(_Root + "Installation.ini");
            foreach (string d in new[] { _Root + "data", _Root + "ProgResources", _Tmp })
                if (Directory.Exists(d)) Directory.Delete(d, true);
            // Clears the start parameters set by the first test so the -datafolder option does not
            // override later cases.
            AppParamsProcessor._m.SetParams(null);
            EnginesSettings.Record = new EnginesSettings.RecordSettings();
        }

        [Fact]
        public void DataFolderFollowsTheInstallationModeAndTheStartParameter()
        {
            string user = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + S + "PriroRel" + S;
            string all = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + S + "PriroRel" + S;
            // True only if neither folder existed before, so the cleanup below deletes only
            // folders this test made.
            bool made = !Directory.Exists(all) && !Directory.Exists(user);
            // Installation.ini has not been written yet here, and the default is the all-users
            // application data folder.
            Assert.Equal(all, new Win32FileSystem().GetDefaultAppDataFolder().GetPath());
            Ini("DataFolderMode=PerUser");
            Assert.Equal(user, new Win32FileSystem().GetDefaultAppDataFolder().GetPath());
            if (made)
                foreach (string d in new[] { all, user })
                    if (Directory.Exists(d)) Directory.Delete(d, true);
            // The folder is given without a trailing separator, and the next assertion expects it
            // back with one added.
            Ini("DataFolderMode=ParamPath\nDataFolder=" + _Tmp.TrimEnd(S));
            Assert.Equal(_Tmp, new Win32FileSystem().GetDefaultAppDataFolder().GetPath());
            // Resolving a ParamPath folder also creates its Channels, Record and ts subfolders.
            Assert.True(Directory.Exists(_Tmp + "Channels") && Directory.Exists(_Tmp + "Record") && Directory.Exists(_Tmp + "ts"));

            // The start parameter wins over the ParamPath setting, and its path comes back exactly
            // as given, with no separator appended.
            AppParamsProcessor._m.SetParams(new[] { "-datafolder=\"" + _Tmp + "forced one\"" });
            Assert.Equal(_Tmp + "forced one", new Win32FileSystem().GetDefaultAppDataFolder().GetPath());
        }

        [Fact]
        public void PortableModeMovesTheDataFoldersOfTheProgramFolderIntoData()
        {
            Directory.CreateDirectory(_Root + "Channels");
            File.WriteAllText(_Root + "Channels" + S + "list.txt", "1");
            Ini("DataFolderMode=Portable");
            Assert.Equal(_Root + "data" + S, new Win32FileSystem().GetDefaultAppDataFolder().GetPath());
            // The Channels folder is moved rather than copied: it is gone from the program folder,
            // and its file is readable under data.
            Assert.False(Directory.Exists(_Root + "Channels"));
            Assert.Equal("1", File.ReadAllText(_Root + "data" + S + "Channels" + S + "list.txt"));
        }

        [Fact]
        public void RecordFoldersComeFromTheSettingsThenFromTheDefaultRules()
        {
            var fs = new Win32FileSystem();
            // Registers the instance as the static file system before the record queries run.
            FileSystem._m = fs;
            Ini("DataFolderMode=ParamPath\nDataFolder=" + _Tmp);
            EnginesSettings.Record.m_SecondFolder = "/rec2";
            // With only the second folder set, the empty first folder is left out of the list.
            Assert.Equal(new[] { "/rec2" }, fs.GetRecordDirectories());
            EnginesSettings.Record.m_Folder = "/rec1";
            // The list keeps the order of the first folder, then the second.
            Assert.Equal(new[] { "/rec1", "/rec2" }, fs.GetRecordDirectories());
            Assert.Equal("/rec1", fs.GetRecordDirectoryAndAsk());

            // An empty Record folder in the data folder is not in use: Videos/ProgTV is the default.
            string videos = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            // The folder type name Recrod is used as it stands.
            Assert.Equal(Path.Combine(videos, "ProgTV"), fs.GetDefaultFolder(IFileSystem.EFolderType.Recrod));
            Assert.Equal(videos, fs.GetDefaultFolder(IFileSystem.EFolderType.VideoType));
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), fs.GetDefaultFolder(IFileSystem.EFolderType.MusicType));
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), fs.GetDefaultFolder(IFileSystem.EFolderType.ImageType));

            // A Record folder with content in the data folder stays the default.
            var fs2 = new Win32FileSystem();
            FileSystem._m = fs2;
            // This write needs the Record subfolder that the earlier calls made in the ParamPath
            // data folder.
            File.WriteAllText(_Tmp + "Record" + S + "old.ts", "x");
            Assert.Equal(_Tmp + "Record", fs2.GetDefaultFolder(IFileSystem.EFolderType.Recrod));
            // Even in ParamPath mode, channel logos stay in ChLogos under the program folder.
            Assert.Equal(_Root + "ChLogos", fs2.GetDefaultChannelLogoFolder().GetPath());
        }

        [Fact]
        public void SavedTextIsUtf8WithOneBomAndReadsBack()
        {
            // The instance is built only for its side effect, which the next line checks: it sets
            // NoPCL.API.Owner.
            new Win32FileSystem();
            Assert.NotNull(NoPCL.API.Owner);
            Directory.CreateDirectory(_Tmp);
            string f = _Tmp + "settings.cfg";
            PclFileImp.SaveTextProc(f, "Größe=1\n", false);
            // With true the text is appended and with false the file is replaced, as the reads
            // below show.
            PclFileImp.SaveTextProc(f, "Zoom=2\n", true);
            byte[] b = File.ReadAllBytes(f);
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, (byte)'G' }, new[] { b[0], b[1], b[2], b[3] });
            // ReadAllText strips only a leading BOM, so a second BOM written by the append would
            // remain in the text and fail this comparison.
            Assert.Equal("Größe=1\nZoom=2\n", File.ReadAllText(f));
            PclFileImp.SaveTextProc(f, "new", false);
            Assert.Equal("new", File.ReadAllText(f));
        }

        [Fact]
        public void AppResourcesReadFilesOfTheProgramFolderAndTheCustomID()
        {
            var res = new Win32AppResources();
            Directory.CreateDirectory(_Root + "ProgResources");
            File.WriteAllText(_Root + "ProgResources" + S + "about.txt", "text");
            // The resource path uses forward slashes and is resolved against the program folder.
            using (var st = new StreamReader(res.CreateStreamFromTextResources("ProgResources/about.txt")))
                Assert.Equal("text", st.ReadToEnd());
            // A missing resource gives null, not an exception.
            Assert.Null(res.CreateStreamFromTextResources("ProgResources/none.txt"));

            // With no CustomID in Installation.ini, the package name is PriroRel.
            Assert.Equal("PriroRel", res.GetAppInfo().PackageName);
            Ini("CustomID=tv.custom");
            Assert.Equal("tv.custom", res.GetAppInfo().PackageName);
        }

        [Fact]
        public void LocalizationTextsComeFromProgResourcesImagesAndRegionFromCulture()
        {
            string dir = _Root + "ProgResources" + S + "Images" + S;
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "de.txt", "Hallo");
            var loc = new NetServiceLocalization();
            // Texts are read from ProgResources/Images/<code>.txt, and an unknown code gives null.
            Assert.Equal("Hallo", loc.ReadLocalizationText("de"));
            Assert.Null(loc.ReadLocalizationText("xx"));

            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-AT");
            // For de-AT the region is the language part, de, not the country part.
            try { Assert.Equal("de", new MeldaTraLocalization().GetLocalRegion()); }
            finally { CultureInfo.CurrentCulture = culture; }
        }
    }

    /// <summary>
    /// Runs against Xamarin.Forms' main-thread dispatch, the Windows registry, and a schtasks
    /// program looked up on PATH.
    /// </summary>
    public class UiThreadAndSystemTests
    {
        [Fact]
        public void SyncPostsToTheUiThreadAndWaitsOrRunsInline()
        {
            Xamarin.Forms.Forms.Init();
            int uiThread = 0;
            var posted = new ManualResetEvent(false);
            // Records the thread that the Forms main-thread dispatch uses, for comparison below.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { uiThread = Thread.CurrentThread.ManagedThreadId; posted.Set(); });
            Assert.True(posted.WaitOne(5000));
            Sync._m = new WpfSync();
            int inline = 0;
            Sync.UIRunSyncAndWait(() => inline = Thread.CurrentThread.ManagedThreadId);
            // Called from the test thread, the action ran inline on that same thread.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, inline);

            int ran = 0;
            // The sleep makes the waiting observable: if the call returned without waiting, the
            // thread could end before ran is set, and the comparison would see 0.
            var t = new Thread(() => Sync.UIRunSyncAndWait(() => { Thread.Sleep(100); ran = Thread.CurrentThread.ManagedThreadId; }));
            t.Start();
            t.Join();
            Assert.Equal(uiThread, ran);

            var done = new ManualResetEvent(false);
            Sync.UIRunAsync(() => done.Set());
            Assert.True(done.WaitOne(5000));
        }

        [Fact]
        public void SystemFunctionsOpenUrlsSetAutostartAndMakeTheDesktopShortcut()
        {
            Xamarin.Forms.Forms.Init();
            SystemFunctions._m = new WpfSystemFunctions();
            SystemFunctions.OpenURL("https://example.org/help");
            // The URL is opened through Forms, which records the last opened URI.
            Assert.Equal("https://example.org/help", Xamarin.Forms.Forms.LastOpenedUri.AbsoluteUri);

            const string run = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
            SystemFunctions._m.SetStartApplicationAfterBoot(true);
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(run))
                Assert.Equal("\"" + CommonFunctions.GetMyRootPath() + "PriroRel.exe\"", key.GetValue("PriroRel"));
            SystemFunctions._m.SetStartApplicationAfterBoot(false);
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(run))
                Assert.Null(key.GetValue("PriroRel"));

            string desktop = Path.Combine(Path.GetTempPath(), "desktop " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(desktop);
            // The shortcut is written to the folder named by XDG_DESKTOP_DIR, so this temp folder
            // receives it.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            try
            {
                SystemFunctions._m.CreateShortcut();
                string url = File.ReadAllText(Path.Combine(desktop, "PriroRel.url"));
                // The .url file holds the executable's file URI on a line that ends in CRLF.
                Assert.Contains("URL=" + new Uri(CommonFunctions.GetMyRootPath() + "PriroRel.exe").AbsoluteUri + "\r\n", url);
            }
            finally { Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null); Directory.Delete(desktop, true); }
        }

        [Fact]
        public void SchedulerTasksBecomeJobsOfTheOsSchedulerThatStartTheApplication()
        {
            string jobs = Path.Combine(Path.GetTempPath(), "schtasks " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(jobs);
            Environment.SetEnvironmentVariable("SCHTASKS_DIR", jobs);
            // Puts the stubs/schtasks folder, five levels above the program folder, first on PATH
            // so that schtasks is found there. Job files are expected in SCHTASKS_DIR.
            string stub = Path.GetFullPath(Path.Combine(CommonFunctions.GetMyRootPath(), "../../../../../stubs/schtasks"));
            Environment.SetEnvironmentVariable("PATH", stub + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            try
            {
                var api = new Win32SchedulerPlatformApi();
                var item = new CPC.Scheduler.SchedulerItem { m_UtcStartTime = new DateTime(2030, 1, 2, 3, 4, 0, DateTimeKind.Utc) };
                Assert.True(api.AddSchedulerJobInOs(item));
                // The job file name is the product name followed by the UTC start time as digits,
                // from year down to minute.
                string job = File.ReadAllText(Path.Combine(jobs, "PriroRel 203001020304.xml"));
                Assert.Contains("<StartBoundary>2030-01-02T03:04:00Z</StartBoundary>", job);
                Assert.Contains("<WakeToRun>true</WakeToRun>", job);
                Assert.Contains("<Command>" + CommonFunctions.GetMyRootPath() + "PriroRel.exe</Command>", job);
                Assert.True(api.DeleteSchedulerJobInOS(item));
                Assert.Empty(Directory.GetFiles(jobs));
                // Deleting the same job a second time reports false.
                Assert.False(api.DeleteSchedulerJobInOS(item));
            }
            finally { Directory.Delete(jobs, true); }
        }
    }
}
