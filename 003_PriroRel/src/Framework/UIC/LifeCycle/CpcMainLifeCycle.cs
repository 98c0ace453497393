using System;
using CPC.Engines;
using UIC.AppWindows;
using UIC.RightSide;

namespace UIC.LifeCycle
{
    /// <summary>
    /// The life cycle with the core: when the main window is first created the TV engine loads its
    /// data file (a missing or broken file leaves it without channels); when it starts it shows the
    /// TV, and when it resumes with no channel playing it plays the first one.
    /// </summary>
    public class CpcMainLifeCycle : MainLifeCycle
    {
        public override void OnCreate(bool bFirstTime)
        {
            if (bFirstTime && !Main.IsProgEngineWorking && System.IO.File.Exists(Main.DefaultDataFile))
            {
                try
                {
                    Main.Load(Main.DefaultDataFile);
                }
                catch (Exception e)
                {
                    CPC.UILog.Log("TV engine data: " + e.Message);
                }
            }
            base.OnCreate(bFirstTime);
        }

        public void OnStart()
        {
            State = EState.Started;
            AppWindow w = AppWindowsManager.MainWindow;
            if (w != null)
                w.IUIMainApi_SwitchMode(w.LeftSideManager.LeftSideMode, ERightSideMode.TvPanel, null);
        }

        public void OnResume()
        {
            State = EState.Resumed;
            if (CurrentChannelStore.UI_GetCurrent_Channel() == null && Main.Channels.Count > 0)
                Main.PlayChannel(Main.Channels[0]);
        }
    }
}
