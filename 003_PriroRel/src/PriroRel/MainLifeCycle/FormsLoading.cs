/*
 * Supplies the Xamarin.Forms steps of application start-up on top of AppLoading: preparing
 * platform and settings, applying the skin, showing the main page and reporting license state.
 * PrePreInit orders the early steps so that the command line, app info and settings are in place
 * before the skin background color is updated.
 */
using System;
using UIC.LifeCycle;

namespace PriroRel.MainLifeCycle
{
  using BaseEngine;
  using CPC;
  using CPC.Customization;
  using CPC.PlatformDepended;
  using PriroRel.FtvAppWindows;
  using UIC;
  using UIC.Helpers;
  using UIC.PlatformDepended;
  using UIC.PlatformDepended.API;
  using UIC.UIElementModels;
  using Xamarin.Forms;

  public class FormsLoading : AppLoading
  {
    public static string[] g_CommandLineArgs;

    /// <summary>
    /// A null argument keeps any earlier arguments. Otherwise the whole command line becomes a
    /// single argument.
    /// </summary>
    public static void SetCommandLine(string cmd)
    {
      if (cmd == null)
      {
        return;
      }
      g_CommandLineArgs = new string[] { cmd };
    }
    protected override void OSDependedFirstPreinit()
    {
      // Registers the forms owner and the factory used when UI element models are turned into
      // views.
      new CpcOwnerInUIC(forms: true);

      UIElementModelsViewCreator.Factory = new UIElements.ProgTVUIElementsFactory();
    }

    public virtual void PrePreInit()
    {
      // File system setup runs only when no owner has been registered yet.
      if (NoPCL.API.Owner == null)
      {
        PrePrePreInit_InitFileSystem();
      }

      // в этом методе там в берем версию, не из конфигурации, а из Xamarin.Forms
      AppVersion.Init(System.Reflection.Assembly.GetExecutingAssembly());

      // The platform is UWP_ with WindowsDesktop unless the switch finds Android.
      GlobalCPC.CpcPlatform = ECpcPlatform.UWP_ | ECpcPlatform.WindowsDesktop;
      switch (Device.RuntimePlatform)
      {
        case Device.Android:
          GlobalCPC.CpcPlatform = ECpcPlatform.Android;
          break;
      }

      // Arguments stored by SetCommandLine are applied before the app info and settings are read.
      AppParamsProcessor._m.SetParams(g_CommandLineArgs);

      AppInfo ai = AppResources.GetAppInfo();

      this.PrePreInit(ai);

      Code.FTVDisplayState.Init2();

      ShortFunctions.LoadAllSettings(false);
      Code.SkinManagerForms._m.UpdateAppBackgroudColor();
    }

    public void PreInitializationInitGuiValues()
    {
      Code.SkinManagerForms._m.ApplySkin();
    }

    protected override void StartMainActivity()
    {
      UILog.Log("--- set main content page");

      AppMainWindowContentPage mainPage = new AppMainWindowContentPage();
      try
      {
        // If setting the main page throws, the error is logged and the app is terminated.
        Xamarin.Forms.Application.Current.MainPage = mainPage;
      }
      catch (Exception e)
      {
        UILog.Log(e.ToString());
        CPC.PlatformDepended.Application.FinalTerminateApp();
      }

      mainPage.FirstInit(null);
    }

    public IAppBilling.ERegState GetRegState(ref int trialdays)
    {
      // A license of this kind reports as activated for updates without asking billing. Otherwise
      // AppBilling decides and may set trialdays through the ref.
      if (Options.ProVersionRegistred == Options.EProVersionRegistredState.LicenseForUpdateFromMK)
      {
        return IAppBilling.ERegState.Activated_LicenseUpdate;
      }

      return AppBilling.GetRegState(ref trialdays);
    }
  }
}
