using System;
using CPC.Customization;
using UIC.PlatformDepended;
using Xamarin.Forms;

namespace UIC.LifeCycle
{
    /// <summary>
    /// The start of the application, in the order the host calls it: PrePreInit (file system,
    /// app info), Preinit (the platform's first set-up and the life cycle), then OnStart, which
    /// builds the main page on the UI thread behind the splash and lets the splash go once the
    /// splash delay, if one is needed, has passed or was skipped.
    /// </summary>
    public abstract class AppLoading
    {
        /// <summary>
        /// The splash that shows while the application loads.
        /// </summary>
        public interface IOwner
        {
            /// <summary>
            /// The main page is set and the delay is over: the splash gives way to the main window.
            /// Called once, on the UI thread.
            /// </summary>
            void AppLoading_Finished();
        }

        /// <summary>
        /// How long the splash stays when a delay is needed.
        /// </summary>
        public static TimeSpan SplashDelay = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The identity of the running application, from PrePreInit on.
        /// </summary>
        public static AppInfo g_AppInfo;

        IOwner _Owner;
        bool _bSkipDelay;
        bool _bMainActivityStarted;
        bool _bFinished;

        /// <summary>
        /// Installs the portable file layer; a platform adds its own file system.
        /// </summary>
        protected virtual void PrePrePreInit_InitFileSystem()
        {
            NoPCLImp.NoPLCImpementation.Init(null);
        }

        public void PrePreInit(AppInfo ai)
        {
            g_AppInfo = ai;
            CPC.UILog.Log("start " + ai.PackageName + " " + AppVersion.Version);
        }

        public void Preinit()
        {
            MainLifeCycle._m = new CpcMainLifeCycle();
            OSDependedFirstPreinit();
        }

        protected virtual void OSDependedFirstPreinit()
        {
        }

        /// <summary>
        /// Sets the application's main page; runs on the UI thread.
        /// </summary>
        protected abstract void StartMainActivity();

        public void SetOwner(IOwner owner)
        {
            _Owner = owner;
        }

        public void OnStart(bool bNeedDelay)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                StartMainActivity();
                _bMainActivityStarted = true;
                if (!bNeedDelay || _bSkipDelay)
                    Finish();
                else
                    Device.StartTimer(SplashDelay, () => { Finish(); return false; });
            });
        }

        /// <summary>
        /// Ends the splash delay now, or makes OnStart skip it when it has not run yet.
        /// </summary>
        public void SkipDelay()
        {
            _bSkipDelay = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_bMainActivityStarted)
                    Finish();
            });
        }

        void Finish()
        {
            if (_bFinished)
                return;
            _bFinished = true;
            if (_Owner != null)
                _Owner.AppLoading_Finished();
        }

        /// <summary>
        /// Where the pro version is sold; empty when the build has no such page.
        /// </summary>
        public string GetProVersionUrl()
        {
            return Manager.Current.ProVersionUrl;
        }
    }
}
