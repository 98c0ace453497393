using System;
using CPC.Engines;

namespace UIC.LifeCycle
{
    /// <summary>
    /// The life cycle with the core: when the main window is first created the TV engine loads its
    /// data file (a missing or broken file leaves it without channels); then the window starts and
    /// resumes.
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
        }

        public void OnResume()
        {
            State = EState.Resumed;
        }
    }
}
