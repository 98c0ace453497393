/*
 * Maps the system power actions, shortcut creation and start-after-boot onto CommonWin32 helpers.
 * The class is abstract, so a derived class supplies the remaining functions.
 */
using UIC.PlatformDepended;
using CPC.PlatformDepended;

namespace AlneTia
{
    /// <summary>
    /// Platformo závislé funkce
    /// </summary>
    public abstract class Win32SystemFunctions : SystemFunctions
    {
        #region SystemPlatformFunctions

        public override void Sleep()
        {
            // Sleep(false) suspends; Hibernate below passes true to the same call.
            CommonWin32.SleepControl.Sleep(false);
        }

        public override void PowerOff(bool IsNeedDialog)
        {
            CommonWin32.SleepControl.PowerOff(IsNeedDialog);
        }

        public override void Hibernate()
        {
            CommonWin32.SleepControl.Sleep(true);
        }
        public override void CreateShortcut()
        {
            CommonWin32.Shortcut.CreateProgTV3();
        }

        public override void SetStartApplicationAfterBoot(bool en)
        {
            // A true value turns start after boot on, and false turns it off.
            CommonWin32.SwitchApp.SetStartup(en);
        }
    }
    #endregion
}
