/*
 * Drives the startup splash. First_PrePreInit runs the loader's early init steps and fixes the
 * registration state and powered-by text. StartLoader then decides from those whether the splash
 * waits, and SkipDelay or DoRegBannerClick end the wait. First_PrePreInit must come before
 * StartLoader, since the delay choice reads the state it sets.
 */
using System;
using System.Windows;
using Tools;
using BaseEngine;
using System.Windows.Controls;
using UIC.LifeCycle;
using UIC.AppWindows;
using CPC.PlatformDepended;
using CPC.Engines.Settings;
using CPC.Customization;
using UIC.PlatformDepended;
using CPC.Engines;
using PriroRel;
using PriroRel.MainLifeCycle;
using PriroRel.WPF.MainLifeCycle;

namespace PriroRel
{
    public class LoadingManager
    {
        #region fields and props
        public CPC.PlatformDepended.IAppBilling.ERegState RegState { get; private set; }
        public int TrialDays = 0;
        public bool bNeedDelay { get; private set; }
        public string PoweredText { get; private set; }
        #endregion

        #region LoadingProcedure
        FormsLoading _Loader = new WPF.MainLifeCycle.WPFLoading();
        public void First_PrePreInit()
        {
            _DebugStart = DateTime.UtcNow;
            _Loader.PrePreInit();
            _Loader.PreInitializationInitGuiValues();
            _Loader.Preinit();
            // TrialDays is filled by reference. Hiding registrations and freemium ads forces
            // InApp, which counts as a paid state for the splash delay.
            RegState = _Loader.GetRegState(ref TrialDays);
            if (Manager.Current.IsHide(BaseCustom.EHideFlags.Registrations | BaseCustom.EHideFlags.FreemiumAds))
                RegState = IAppBilling.ERegState.InApp;
            // The text is set only when the original app name lacks a fixed substring and Space is
            // not hidden; otherwise PoweredText stays null.
            if (Manager.OrigenalAppName.IndexOf("ProgTV") < 0)///Not default
                if (!Manager.Current.IsHide(BaseCustom.EHideFlags.Space))///Can write some power by text
                    PoweredText = "Powered by ProgTV. More information on www.tvvendor.example";
        }
        DateTime _DebugStart;

        public void AfterInitUI()
        {
            // Elapsed time is measured from First_PrePreInit; without that call _DebugStart holds
            // DateTime's default value and the figure is huge.
            Tools.StartupLog.stWriteLine("-debug 4 " + (DateTime.UtcNow - _DebugStart).ToString());
            if (Tools.Log.bEnabledLogs)
                Tools.StartupLog.stWriteLine("Splash init time " + (DateTime.UtcNow - _DebugStart).ToString());
        }
        public void StartLoader(AppLoading.IOwner owner)
        {
            // Later checks override earlier ones in order. Paid states or a hidden splash delay
            // skip the wait, a debug build or powered-by text restore it, and a hidden IsFreemium
            // flag skips it regardless. For example, Registered in a debug build waits, while the
            // same with IsFreemium hidden does not.
            bool bnodelay = Manager.Current.IsHide(BaseCustom.EHideFlags.Splash_Delay)
                    || RegState == IAppBilling.ERegState.Registered
                    || RegState == IAppBilling.ERegState.Pro
                    || RegState == IAppBilling.ERegState.InApp
                    || RegState == IAppBilling.ERegState.Forgotten
                    || RegState == IAppBilling.ERegState.Forgotten_Sub
                ;
            if (IFrameworkFunctions.bIsDEBUGVersion)
                bnodelay = false;
            if (!string.IsNullOrEmpty(PoweredText))
                bnodelay = false;
            if (Manager.Current.IsHide(BaseCustom.EHideFlags.IsFreemium))
                bnodelay = true;///onlz ads
            bNeedDelay = !bnodelay;
            _Loader.SetOwner(owner);
            _Loader.OnStart(bNeedDelay);
        }

        public void SkipDelay()
        {
            _Loader.SkipDelay();
        }
        public void DoRegBannerClick()
        {
            // Trial, expired and forgotten states open the pro version URL when the loader has
            // one. Otherwise, and for every other state, registration is requested after start.
            // The splash wait is always skipped.
            if (RegState == IAppBilling.ERegState.ExpiredTrial
                || RegState == IAppBilling.ERegState.Forgotten_Sub
                || RegState == IAppBilling.ERegState.TrialLicense
                    || RegState == IAppBilling.ERegState.Forgotten)
            {
                var url = _Loader.GetProVersionUrl();
                if (!string.IsNullOrEmpty(url))
                    CPC.PlatformDepended.SystemFunctions.OpenURL(url);
                else
                    UIC.Options.g_NeedRegistrationAfterStart = true;
            }
            else
                UIC.Options.g_NeedRegistrationAfterStart = true;
            SkipDelay();
        }
        #endregion
    }
}
