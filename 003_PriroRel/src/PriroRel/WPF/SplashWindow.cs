/*
 * Shows a borderless black 480×270 window, centred on the screen, while the application loads. It
 * lists the application's name, a clickable registration banner and an optional powered-by line. A
 * click on the banner goes to the LoadingManager. When loading finishes, the loader calls
 * AppLoading_Finished, which posts the finish callback and then the window's Close to the window's
 * own dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CPC.Customization;
using CPC.PlatformDepended;
using UIC.LifeCycle;

namespace PriroRel.WPF
{
    /// <summary>
    /// The splash that shows while the application loads: its name, a registration banner by the
    /// registration state (a click on it does what LoadingManager.DoRegBannerClick says) and the
    /// powered-by line of a branded build.
    /// </summary>
    class SplashWindow : Window, AppLoading.IOwner
    {
        /// <summary>
        /// Run once, on the splash's dispatcher, just before the splash closes.
        /// </summary>
        readonly Action _OnFinished;

        public SplashWindow(LoadingManager loading, Action onFinished)
        {
            _OnFinished = onFinished;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Width = 480;
            Height = 270;
            Background = Brushes.Black;

            var panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(new TextBlock { Text = Manager.OrigenalAppName, FontSize = 32, Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center });
            var banner = new TextBlock { Text = BannerText(loading.RegState, loading.TrialDays), FontSize = 14, Foreground = Brushes.LightSkyBlue, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 16, 0, 0), Cursor = Cursors.Hand };
            // The click is forwarded as is; the banner's text stays as the constructor chose it.
            banner.MouseLeftButtonUp += (s, e) => loading.DoRegBannerClick();
            panel.Children.Add(banner);
            // Builds without a powered-by text show only the name and the banner.
            if (!string.IsNullOrEmpty(loading.PoweredText))
                panel.Children.Add(new TextBlock { Text = loading.PoweredText, FontSize = 11, Foreground = Brushes.Gray, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 16, 0, 0) });
            Content = panel;
        }

        static string BannerText(IAppBilling.ERegState state, int trialDays)
        {
            // Example: TrialLicense with trialDays 5 gives the localized "Trial version" text,
            // then ": 5 ", then the localized days-left text. Any state not listed here falls to
            // the plain Register text.
            switch (state)
            {
                case IAppBilling.ERegState.TrialLicense:
                    return CPC.Loc.g.GetString("Splash_Trial version") + ": " + trialDays + " " + CPC.Loc.g.GetString("Splash_days left. Buy the pro version");
                case IAppBilling.ERegState.ExpiredTrial:
                case IAppBilling.ERegState.Forgotten:
                case IAppBilling.ERegState.Forgotten_Sub:
                    return CPC.Loc.g.GetString("Splash_The trial has expired. Buy the pro version");
                case IAppBilling.ERegState.Registered:
                case IAppBilling.ERegState.Pro:
                case IAppBilling.ERegState.InApp:
                    return CPC.Loc.g.GetString("Splash_Registered");
                default:
                    return CPC.Loc.g.GetString("Splash_Register");
            }
        }

        /// <summary>
        /// Called on the Forms UI thread; the windows change on the splash's own thread.
        /// </summary>
        public void AppLoading_Finished()
        {
            // BeginInvoke moves the work onto the thread that owns this window, because touching a
            // WPF window from the calling thread would throw.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _OnFinished();
                Close();
            }));
        }
    }
}
