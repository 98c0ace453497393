using System.Collections.Generic;
using System.Linq;
using BaseTypes;
using CPC.Engines;
using UIC.Actions.Items;
using UIC.AppWindows;
using UIC.OSD;

namespace UIC.Actions
{
    public enum EAction
    {
        VodVolumePlusVolume,
        VodVolumeMinusVolume,
        VodToggleMuteFullVolume,
        ZoomPlusVolume,
        ZoomMinusVolume,
        /// <summary>
        /// The previous and the next channel of the list, going round at its ends.
        /// </summary>
        ePageUp,
        ePageDown,
    }

    /// <summary>
    /// The user's commands, from keys, buttons and menus. The volume and zoom commands show
    /// their OSD panel, so the change is seen.
    /// </summary>
    public class ActionsManager
    {
        public static ActionsManager _m = new ActionsManager();

        public const int VolumeStep = 5;
        public const int ZoomStep = 5;

        public void Execute(EAction a)
        {
            switch (a)
            {
                case EAction.VodVolumePlusVolume:
                    Audio._m.SetVolume(Audio._m.Volume + VolumeStep);
                    ShowOsd(EOSDMode.Volume);
                    break;
                case EAction.VodVolumeMinusVolume:
                    Audio._m.SetVolume(Audio._m.Volume - VolumeStep);
                    ShowOsd(EOSDMode.Volume);
                    break;
                case EAction.VodToggleMuteFullVolume:
                    Audio._m.SetMute(!Audio._m.bMute);
                    ShowOsd(EOSDMode.Volume);
                    break;
                case EAction.ZoomPlusVolume:
                    ZoomIn.SetZoom(ZoomIn.GetZoom() + ZoomStep);
                    ShowOsd(EOSDMode.Zoom);
                    break;
                case EAction.ZoomMinusVolume:
                    ZoomIn.SetZoom(ZoomIn.GetZoom() - ZoomStep);
                    ShowOsd(EOSDMode.Zoom);
                    break;
                case EAction.ePageUp:
                    DoFirstLeftRight(AppWindowsManager.CurrentWindow, MyKeycode.LEFT, true);
                    break;
                case EAction.ePageDown:
                    DoFirstLeftRight(AppWindowsManager.CurrentWindow, MyKeycode.RIGHT, true);
                    break;
            }
        }

        static void ShowOsd(EOSDMode mode)
        {
            AppWindow w = AppWindowsManager.CurrentWindow;
            if (w != null && w.OSD != null)
                w.OSD.Show(mode);
        }

        /// <summary>
        /// Left and right switch to the previous and next channel of the list, going round at
        /// its ends; with sameKind (the radio panel's pages) of the radio or TV channels, as the
        /// channel playing.
        /// </summary>
        public void DoFirstLeftRight(AppWindow w, MyKeycode key, bool sameKind = false)
        {
            Channel current = CurrentChannelStore.UI_GetCurrent_Channel();
            List<Channel> list = Main.Channels.Where(c => !sameKind || current == null || c.m_bRadio == current.m_bRadio).ToList();
            if (list.Count == 0)
                return;
            int i = list.IndexOf(current);
            int step = key == MyKeycode.LEFT ? -1 : 1;
            i = i < 0 ? 0 : (i + step + list.Count) % list.Count;
            Main.PlayChannel(list[i]);
        }

        /// <summary>
        /// Runs the command named alias: "Exit" ends the program; another name does nothing.
        /// </summary>
        public void ExecuteByAlias(string alias)
        {
            switch (alias)
            {
                case "Exit":
                    CPC.PlatformDepended.Application.FinalTerminateApp();
                    break;
            }
        }
    }
}
