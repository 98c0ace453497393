/*
 * Windows hooks for switching to the MeldaTra application and for listing and configuring graph
 * codecs through the engine platform API.
 */
using UIC.PlatformDepended;
using CommonWin32;
using CPC.Engines.ProgEngine;
using System.Collections.Generic;
using CPC.PlatformDepended;
using UIC.Actions;

namespace AlneTia
{
    class Win32IMeldaTra : IMeldaTra
    {
        #region IMeldaTra

        /// <summary>
        /// Switching is offered only when MeldaTraNet.exe sits in the application folder.
        /// </summary>
        public override bool MeldaTra_IsPossibleSwitch()
        {
            return Tools.MyFolders.GetApplicationPath().FileExists("MeldaTraNet.exe");
        }

        public override void MeldaTra_Switch()
        {
            // Exit runs only when the switch call reports success, so a failed switch leaves this
            // application open.
            if (SwitchApp.SwitchApplicationToMeldaTra())
                ActionsManager._m.ExecuteByAlias("Exit");
        }

        public override void MeldaTra_UpdateControlsState()
        {
        }
        public override bool WinCodecs_ShowNativeCondecDialog(string caption, string id)
        {
            // The main window handle is passed as the dialog owner, and the result comes straight
            // from the engine wrapper.
            return EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.OsWrapper.EnAPI_ShowCodecProperties(Application.GetMainWinHandleForDialogs(), true, caption, id);
        }

        public override Dictionary<string, string> WinCodecs_GetGraphCodecs()
        {
            var dict = new Dictionary<string, string>();
            // The engine fills the new, empty dictionary in place, keyed by the "grph" argument,
            // so an empty result means nothing was listed.
            EnginePlatformApiCPCImp.g_DefaultEnginePlatformApi.EnAPI_EnumCodecs("grph", dict);
            return dict;
        }

        #endregion
    }
}
