/*
 * Sets OSD settings and reads them back, then creates, shows, draws into and destroys one OSD
 * window, printing each result to the console.
 */
using CommonWin32.ProgDvbExtAPI;
using CPC.Engines.Settings;
using System;
using System.Drawing;

namespace OsdExample
{
    /// <summary>
    /// The OSD library in use: sets the OSD settings, reads them back, then creates, shows, draws
    /// and destroys an OSD window, printing what the engine reports.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Subtitles are switched on globally before the settings are written.
            EnginesSettings.bEnableSubtitles = true;
            OSDSettings s = new OSDSettings();
            s.m_bEnabled = true;
            s.m_bHdMode = true;
            s.m_bGuiMode = true;
            s.m_ShowTime = TimeSpan.FromSeconds(5);
            s.m_SubtitlesDelay = TimeSpan.FromMilliseconds(300);
            // The settings object is written first so that Get below shows what the engine kept.
            Console.WriteLine("SetSettings: " + OSDSettings.SetSettings(s));

            OSDSettings r = OSDSettings.Get();
            Console.WriteLine("Get: enabled={0} hd={1} hdPossible={2} showTime={3} subtitlesDelay={4}",
                r.m_bEnabled, r.m_bHdMode, r.m_bHDModePossible, r.m_ShowTime, r.m_SubtitlesDelay);
            Console.WriteLine("IsSubtitleEnabled: " + OSDSettings.IsSubtitleEnabled(true) + ", IsGuiMode: " + OSDSettings.IsGuiMode());

            int graph = 0;
            Console.WriteLine("GetMaxWindowCount: " + OSD.GetMaxWindowCount(graph));
            IntPtr osd = OSD.Create(graph, 100, 50, 740, 410, false, "Example", 0, 1);
            // A zero handle means creation failed, and later calls then receive that zero handle.
            Console.WriteLine("Create: " + (osd != IntPtr.Zero));
            OSD.Show(osd, true);
            using (Bitmap bmp = new Bitmap(320, 180))
            {
                // GetHbitmap gives the GDI bitmap handle that Draw2 takes instead of the managed
                // Bitmap.
                IntPtr hbmp = bmp.GetHbitmap();
                Console.WriteLine("Draw 320x180: " + OSD.Draw2(osd, bmp.Width, bmp.Height, hbmp, -1, -1, false));
            }
            int w = 0, h = 0;
            // w and h are passed by reference, so the printed size is whatever the call leaves in
            // them.
            Console.WriteLine("GetOSDWindowSize: " + OSD.GetOSDWindowSize(ref w, ref h) + " " + w + "x" + h);
            OSD.Destroy(osd);
            // Calling again after Destroy shows what the engine reports once the window is gone.
            Console.WriteLine("Destroyed; GetOSDWindowSize: " + OSD.GetOSDWindowSize(ref w, ref h));
        }
    }
}
