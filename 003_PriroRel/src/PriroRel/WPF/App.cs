using System;
using System.Windows;
using System.Windows.Media;
using AlneTia;
using CPC.Customization;
using PriroRel.MainLifeCycle;
using UIC.Helpers;
using UIC.PlatformDepended;
using UIC.PlatformDepended.API;

namespace PriroRel.WPF
{
    /// <summary>
    /// The WPF program. Its start-up: the command line, the Forms platform and application, the
    /// services that draw with WPF, then the loading (LoadingManager) behind the splash; once
    /// the loading has finished the main window shows the main page. The settings are saved
    /// when the program ends.
    /// </summary>
    public class App : System.Windows.Application
    {
        public static UiWindow g_UiWindow;

        /// <summary>
        /// The window behind the main window that shows the picture when the user interface is
        /// transparent (GlobalUI.bTransparentUiBackground); otherwise null.
        /// </summary>
        public static Window g_TvWindowOrNull;

        LoadingManager _Loading;

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            FormsLoading.SetCommandLine(CommandLineWithoutApp(Environment.CommandLine));
            Xamarin.Forms.Forms.Init();
            var formsApp = new Xamarin.Forms.Application();

            FtvPlatformDepended.PlatformUI = new WpfPlatformUI();
            FrameworkFunctions._m = new WpfFrameworkFunctions();
            CPC.PlatformDepended.Application._m = new WpfApplicationFunctions();

            // The order of LoadingManager's steps: pre-initialise (registration state), show the
            // splash, then load behind it.
            _Loading = new LoadingManager();
            // The picture shows in the TV window behind a transparent user interface; the
            // background colour is chosen by this in First_PrePreInit.
            GlobalUI.bTransparentUiBackground = true;
            _Loading.First_PrePreInit();
            var splash = new SplashWindow(_Loading, ShowMainWindow);
            splash.Show();
            _Loading.AfterInitUI();

            if (GlobalUI.bTransparentUiBackground)
                g_TvWindowOrNull = new Window { WindowStyle = WindowStyle.None, ShowInTaskbar = false, Background = Brushes.Black };
            g_UiWindow = new UiWindow();
            g_UiWindow.LoadApplication(formsApp);
            g_UiWindow.Closed += (s, a) => Shutdown();
            _Loading.StartLoader(splash);
        }

        void ShowMainWindow()
        {
            if (g_TvWindowOrNull != null)
            {
                g_TvWindowOrNull.Show();
                g_UiWindow.Owner = g_TvWindowOrNull;
            }
            MainWindow = g_UiWindow;
            g_UiWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            ShortFunctions.SaveAllSettings();
            base.OnExit(e);
        }

        /// <summary>
        /// The command line after the program's own path, which may be quoted.
        /// </summary>
        static string CommandLineWithoutApp(string cmd)
        {
            cmd = cmd.TrimStart();
            int end = cmd.StartsWith("\"") ? cmd.IndexOf('"', 1) : cmd.IndexOf(' ');
            return end < 0 ? "" : cmd.Substring(end + 1).Trim();
        }
    }
}
