using AlneTia;
using CPC.PlatformDepended;
using PriroRel.Code;
using PriroRel.FtvAppWindows;
using PriroRel.MainLifeCycle;
using PriroRel.MyViews;
using PriroRel.MyViews.UIEpg;
using PriroRel.PlatformDependedCode;
using PriroRel.WPF.Code;
using PriroRel.WPF.NativeViews;
using UIC.AppWindows;
using UIC.PlatformDepended.API;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

// The WPF renderers of the program's views.
[assembly: ExportRenderer(typeof(ScrollView), typeof(CommonViewRenderer))]
[assembly: ExportRenderer(typeof(SimpleSignalIndicator), typeof(NativeSimpleSignalIndicatorRenderer))]
[assembly: ExportRenderer(typeof(NativeChannelListView), typeof(NativeChannelListViewRenderer))]
[assembly: ExportRenderer(typeof(NativeEpgEventsListView), typeof(NativeEpgEventsListViewRenderer))]
[assembly: ExportRenderer(typeof(NativeRelativeLayout), typeof(NativeRelativeLayoutRenderer))]
[assembly: ExportRenderer(typeof(NativeSubtitlesView), typeof(NativeSubtitlesViewRenderer))]
[assembly: ExportRenderer(typeof(NativeTouchReceiverMoveWnd), typeof(NativeTouchReceiverMoveWndRenderer))]

namespace PriroRel.WPF.MainLifeCycle
{
    /// <summary>
    /// The loader of the WPF program: before the loading starts it registers each platform
    /// service in its facade. Nothing here needs WPF to run, so the stand-in host runs it too;
    /// the services that draw with WPF are registered by App.
    /// </summary>
    class WPFLoading : FormsLoading
    {
        public override void PrePreInit()
        {
            AppResources._m = new Win32AppResources();
            CPC.Loc.g._m = new NetServiceLocalization();
            UIC.UICLocalization._m = new MeldaTraLocalization();
            AudioPlatformApi._m = new Win32AudioPlatformApi();
            SchedulerPlatformApi._m = new Win32SchedulerPlatformApi();
            SystemFunctions._m = new WpfSystemFunctions();
            UiSounds._m = new Win32UiSounds();
            Sync._m = new WpfSync();
            DisplayPlatformApi._m = new WpfDisplayPlatformApi();
            PlatformDialogs._m = new FtvEssentialsPlatformDialogs();
            Menus._m = new MyMenuPopupImplementation();
            UIC.PD.UicImplementOfCpcDialogs._m = new FtvCPCDialogs();
            EnginesCreator._m = new Win32PlaybackEnginesCreator();
            IMeldaTra._m = new Win32IMeldaTra();
            AppWindowsManager._m = new AppWindowsManagerForms();
            base.PrePreInit();
        }

        /// <summary>
        /// The file layer and its folders come from the platform hooks, then the file system.
        /// </summary>
        protected override void PrePrePreInit_InitFileSystem()
        {
            DFOS_PlatformSupport.RequestExternalStoragePermissionsIfNeed();
            DFOS_PlatformSupport.InitFileSystem();
            FileSystem._m = new Win32FileSystem();
        }
    }
}
