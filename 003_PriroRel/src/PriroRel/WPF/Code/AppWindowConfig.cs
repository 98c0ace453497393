/*
 * Saves the main window's position and full-screen flag to the UI options INI file, and restores
 * them at startup. On save, the bounds are written as one colon-separated "pos" string beside a
 * "fs" flag. On load, the stored rectangle is used only if it passes the monitor check; otherwise
 * the caller's default is kept. The startup-position option can then override the stored
 * full-screen choice. In full-screen mode the rectangle is kept as the last normal bounds.
 * Otherwise it moves the main window, and the TV window if one exists.
 */
using System;
using System.Windows;

//-------------------

namespace PriroRel.WPF.Code
{
    class AppWindowConfig
    {
        UiWindow _AppWindow;

        //***********************************************
        public AppWindowConfig(UiWindow w)
        {
            _AppWindow = w;
        }


        //***********************************************
        public void Save()
        {
            // The same section name is hard-coded again in Load and internalLoadWindowPosition, so
            // all three must be changed together.
            const string SECTION = "MainAppWnd";

            var fs = UIC.UIManager.MainUIManager.AppMainWindow.IAppMainWindow_GetFullscreenMode();


            // A plain windowed window keeps its live Left/Top but takes its size from
            // _MyLastNormalBounds; a maximized, minimized or full-screen window saves the last
            // normal bounds instead, so restoring gives back the windowed geometry.
            Rect rect = ( (_AppWindow.WindowState == WindowState.Normal) && (fs != UIC.UIManager.EAppMainWindowFullScreenMode.FullScreen) )?
                new Rect
                {
                    X = _AppWindow.Left,
                    Y = _AppWindow.Top,
                    Width = _AppWindow._MyLastNormalBounds.Width,
                    Height = _AppWindow._MyLastNormalBounds.Height,
                }:
                _AppWindow._MyLastNormalBounds;

            // Degenerate bounds of 1 DIP or less leave both stored keys untouched, so an unset or
            // collapsed rectangle never overwrites a good position.
            if ((rect.Width > 1) && (rect.Height > 1))
            {
                // Placeholder {1} is the ":" separator, so Left 100, Top 50, Width 1280, Height
                // 720 is stored as "100:50:1280:720", the four-part form
                // internalLoadWindowPosition splits.
                CPC.UIOptions.Ini.WriteString(SECTION, "pos", String.Format("{0}{1}{2}{1}{3}{1}{4}"
                                                                            , rect.Left
                                                                            , ":"
                                                                            , rect.Top
                                                                            , rect.Width
                                                                            , rect.Height
                                                                            ));

                CPC.UIOptions.Ini.WriteBool(SECTION, "fs", (fs == UIC.UIManager.EAppMainWindowFullScreenMode.FullScreen));
            }
        }

        
        //***********************************************
        public bool Load( Rect def)
        {
            //сначала загружаем положение окна
            //а так чтобы лишнии раз не показывать его, а сразу показать на нужном месте

            bool fs = CPC.UIOptions.Ini.ReadBool("MainAppWnd", "fs", false) ;

            bool result = false;
            // result reports only whether a stored position was accepted; the startup override
            // below can still replace the rectangle without changing it.
            Rect rect = internalLoadWindowPosition(def, ref result);





            // Normal forces windowed mode at the caller's default rectangle and drops any stored
            // position; Fullscreen forces full screen over the loaded rectangle; any other option
            // value keeps the stored "fs" flag.
            switch (CPC.UIOptions.StartupWindowPosition)
            {
                case CPC.UIOptions.EStartupWindowPosition.Normal:
                        fs = false;
                        rect = def;
                    break;
                
                case CPC.UIOptions.EStartupWindowPosition.Fullscreen:
                        fs = true;
                    break;
            }

            if (fs)
            {
                // Recording the rectangle as last normal bounds gives leaving full screen a
                // windowed size to return to, and lets Save write it back.
                _AppWindow._MyLastNormalBounds = rect;
                _AppWindow.SetFullScreenOnStart(rect);
            }
            else
            {
                Win32GuiFunctions.MoveWindowDip(_AppWindow, rect.Left, rect.Top, rect.Width, rect.Height);

                // The TV window, when present, is placed on exactly the same rectangle as the main
                // window.
                if (App.g_TvWindowOrNull != null)
                {
                    Win32GuiFunctions.MoveWindowDip(App.g_TvWindowOrNull, rect.Left, rect.Top, rect.Width, rect.Height);
                }

                UIC.UIManager.MainUIManager.AppMainWindow.IAppMainWindow_SetFullscreenMode( UIC.UIManager.EAppMainWindowFullScreenMode.Normal );
            }

            return result;
        }

        //***********************************************
        internal Rect internalLoadWindowPosition(Rect def, ref bool result)
        {
            result = false;

            const string SECTION = "MainAppWnd";

            String s = CPC.UIOptions.Ini.ReadString(SECTION, "pos", "");

            // Parsing goes through double.TryParse with the current culture, matching the culture
            // String.Format used when saving.
            if (!String.IsNullOrEmpty(s))
            {
                var ss = s.Split(':');

                if (ss.Length == 4)
                {
                    double x = def.X, y = def.Y, w = def.Width, h = def.Height;

                    double.TryParse(ss[0], out x);
                    double.TryParse(ss[1], out y);
                    double.TryParse(ss[2], out w);
                    double.TryParse(ss[3], out h);

                    // A parsed rectangle is accepted only if Monitors.Check approves it;
                    // otherwise, as for an empty string or a split other than four parts, the
                    // default is returned with result false.
                    if (Monitors.Check(x, y, w, h))
                    {
                        result = true;
                        return new Rect(){X = x, Y = y, Width = w, Height = h};
                    }
                }
            }

            return def;
        }

    }
}
