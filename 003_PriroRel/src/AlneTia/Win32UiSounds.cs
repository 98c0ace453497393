/*
 * UI sound hooks for Windows, where the error sound is a system beep played through user32
 * MessageBeep.
 */
using UIC.PlatformDepended;

namespace AlneTia
{
    class Win32UiSounds : IUiSounds
    {
        [System.Runtime.InteropServices.DllImport("user32", SetLastError = true)]
        public static extern bool MessageBeep(uint uType = 0);

        // https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-messagebeep
        public enum EMessageBeep:uint
        {
            /// <summary>
            /// These are values for MessageBeep's uType. Several names are aliases with equal
            /// values, such as MB_ICONHAND, MB_ICONERROR and MB_ICONSTOP.
            /// </summary>
            SimpleBeep = 0xffffffffu,
            MB_ICONASTERISK = 0x00000040u,
            MB_ICONEXCLAMATION = 0x00000030u,
            MB_ICONERROR = 0x00000010u,
            MB_ICONHAND = 0x00000010u,
            MB_ICONINFORMATION = 0x00000040u,
            MB_ICONQUESTION = 0x00000020u,
            MB_ICONSTOP = 0x00000010u,
            MB_ICONWARNING = 0x00000030u,
            MB_OK = 0x00000000u
        }

        #region UISounds
        public override void PlayClick()
        {
        }

        public override void PlayError()
        {
            // The MessageBeep return value is ignored, so a failed beep passes silently.
            MessageBeep((uint)EMessageBeep.SimpleBeep);
        }
        #endregion
    }
}
