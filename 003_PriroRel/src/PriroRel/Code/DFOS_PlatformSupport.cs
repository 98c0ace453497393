/*
 * Supplies static platform hooks for the WPF desktop build: two flags that return true,
 * file-system setup, the engine's window handle, player creation and theme brushes. InitFileSystem
 * points the shared file and folder helpers at functions here, so text saves go through
 * iOsSimpleSaveTextProc and folders resolve under CommonWin32 paths. Several hooks return null or
 * do nothing, so callers get no stream or player from them.
 */
using System;
using System.Text;
using System.IO;
using CPC;
using CPC.Engines;

using static UIC.Engines.ProgEngine.UIPlayerForProgEngine.MediaPlayerPlus;
using PriroRel.WPF;
using System.Windows;
using System.Windows.Media;

namespace PriroRel.Code
{
    class DFOS_PlatformSupport
    {
        /// <summary>
        /// iOs в iPad – укачивает. Из-за анимации местоположения окна.
        /// </summary>
        public static bool IsPinchGestureRecognizer ()
        {
            return true;
        }

        public static bool IsFrameBorder ()
        {
            return true;
        }      

        static string LookApplicationDataPath()
        {
            return CommonWin32.CommonFunctions.LookApplicationDataPath();
        }

        public static void InitFileSystem()
        {
            // The shared file layer is initialised before its save procedure is replaced; the
            // folder lookups are added with +=, so each further call attaches another handler.
            NoPCLImp.NoPLCImpementation.Init(null);

            //pcl
            NoPCLImp.PclFileImp.SaveTextProc = new NoPCLImp.PclFileImp.SaveTextHandler(iOsSimpleSaveTextProc);

            Tools.MyFolders.uiGetDefaultRecordFolder += GetDefaultRecordFolder;
            Tools.MyFolders.uiGetAppDataFolder    += (appname) =>
            {
                // The appname argument is ignored: every request gets a folder over the same
                // application data path.
                return new NoPCLImp.PclFolderImp(CommonWin32.CommonFunctions.LookApplicationDataPath());
            };
        }

        public static System.IO.Stream OpenStreamForEngineRecord (string fname, string mineType)
        {
            return null;
        }

        static void iOsSimpleSaveTextProc(string fname, string text, bool isAppnedOrNew)
        {
            try
            {
                // Append keeps existing content and Create truncates; FileShare.Read lets readers
                // open the file during the write.
                using (FileStream fs = new FileStream(fname, isAppnedOrNew ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // The UTF-8 byte order mark goes only at the start of an empty stream: always
                    // after Create, and in append mode only for a new or empty file, so appending
                    // to a 10-byte file adds just the text.
                    if (fs.Length == 0)
                    {
                        byte[] bom = new byte[] { 0xef, 0xbb, 0xbf };
                        fs.Write(bom, 0, bom.Length);
                    }

                    var buffer = Encoding.UTF8.GetBytes(text);
                    fs.Write(buffer, 0, buffer.Length);
                }
            }catch(Exception ex)
            {
                // Errors are logged and swallowed, so the caller never learns the save failed.
                CPC.UILog.Log("Write config " + fname + " error. " + ex.ToString());
            }
        }      

        public static IntPtr Engine_GetMainWinHandleForEngineStart(bool forUI)
        {
            // forUI is not consulted; both cases get the HWND of the main UI window's HwndSource.
            return WPF.App.g_UiWindow._UiHwndSource.Handle;
        }

        public static BaseUIPlayerImplementation Engine_CreateMediaPlayrForMPPlusMode(MediaPlayerOwnerForEngine owner)
        {
            return null;
        }

        public static UIC.Engines.ProgEngine.UIPlayerForProgEngine.IEnginePlusImpBase MediaPlayerPlusOwner_CreatePlusPlayer(UIPlayerForProgEngineManager own, UIC.Engines.ProgEngine.UIPlayerForProgEngine.EUIPlayerType uitype)
        {
            switch (uitype)
            {
                case UIC.Engines.ProgEngine.UIPlayerForProgEngine.EUIPlayerType.InEngine:
                    return new UIC.Engines.ProgEngine.UIPlayerForProgEngine.InEngine(own._Engine, own._EnginePlatformApi);
               
                case UIC.Engines.ProgEngine.UIPlayerForProgEngine.EUIPlayerType.MediaPlayerCommon:
                    return new UIC.Engines.ProgEngine.UIPlayerForProgEngine.MediaPlayerPlus(own, own._Engine);
                
                // Builds the same MediaPlayerPlus as the common type; unlisted values yield null.
                case UIC.Engines.ProgEngine.UIPlayerForProgEngine.EUIPlayerType.MediaPlayerAlternative:
                    return new UIC.Engines.ProgEngine.UIPlayerForProgEngine.MediaPlayerPlus(own, own._Engine);
                
                case UIC.Engines.ProgEngine.UIPlayerForProgEngine.EUIPlayerType.ExternalPlayer:
                    return new ExternalPlayerUIPlayerForProgEngine ();

                default:
                    return null;
            }
          
        }


        static string GetDefaultRecordFolder (string AppFolderName, out string rootPathIfNeed)
        {
            // Reports no separate root and places recordings in a Record subfolder, so root R
            // gives R\Record; AppFolderName is unused.
            rootPathIfNeed = "";
            return Path.Combine(CommonWin32.CommonFunctions.GetMyRootPath(), "Record");
        }

        public static void OnApplyTheme()
        {
            //на WPF               
            Application.Current.Resources["MyScrollBarForegroundBrush"] = new SolidColorBrush (WPF.Code.WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.ThirdColor));
            // Each key gets a new brush made from the current shared colour, so this reads
            // whatever colours are set when it runs.
            Application.Current.Resources["MySelectedBrush"] = new SolidColorBrush(WPF.Code.WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.FocusedColor));
            Application.Current.Resources["MyIsMouseOverBrush"] = new SolidColorBrush(WPF.Code.WpfFunctions.FormsColor2WPF(ProgSharedRes.MyColors.MouseOverColor));
        }

        public static void RequestExternalStoragePermissionsIfNeed ()
        {
          
        }
    }
}
