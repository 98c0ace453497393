/*
 * Holds shared display values and sets up the display format at startup. The values are the
 * safe-area paddings for the screen, the OSD and the menu, plus a corner radius and header and
 * footer heights, and all of them start at zero. Init2 maps the Xamarin.Forms device idiom to a
 * UIC display format and logs it. It then lets the platform display API adjust that format by
 * reference and hands the final value to the input-type manager.
 */
using CPC.PlatformDepended;
using PriroRel.PlatformDependedCode;
using System;
using Xamarin.Forms;

namespace PriroRel.Code
{
    class FTVDisplayState
    {
        public static Xamarin.Forms.Thickness SafeAreaPadding = new Xamarin.Forms.Thickness(0.0);
        public static Xamarin.Forms.Thickness OsdSafeAreaPadding
        {
            get { return _OsdSafeAreaPadding; }
            set { _OsdSafeAreaPadding = value; }
        }
        public static Xamarin.Forms.Thickness _OsdSafeAreaPadding = new Xamarin.Forms.Thickness(0.0);
        public static Xamarin.Forms.Thickness MenuSafeAreaPadding = new Xamarin.Forms.Thickness(0.0);

        public static double RoundConterRarius = 0.0;
        public static double OsHeaderHeight = 0.0;
        public static double OsFooterHeight = 0.0;

        /// <summary>
        /// Idioms not listed here, such as Watch or Unsupported, fall back to Handphone.
        /// </summary>
        public static UIC.EDisplayFormat GetDeviceDisplayFormat()
        {
			switch (Device.Idiom)
			{
				case TargetIdiom.Phone:
					return UIC.EDisplayFormat.Handphone;
				case TargetIdiom.Tablet:
					return UIC.EDisplayFormat.Tablet;
				case TargetIdiom.Desktop:
					return UIC.EDisplayFormat.Computer;
				case TargetIdiom.TV:
					return UIC.EDisplayFormat.TV;
			}
			return UIC.EDisplayFormat.Handphone;
		}


        public static void Init2()
        {
            try
            {

                UIC.DisplayState.DisplayFormat2 = GetDeviceDisplayFormat();
                if (CPC.Engines.Log.g_EngineLog != null && CPC.Engines.Log.g_EngineLog.IsLogEnabled)
                {
                    // The log is written before UpdateDisplayFormat can change the value, so it
                    // shows the detected format, not the final one.
                    CPC.Engines.Log.WriteLine(string.Format("screen Idiom: {0} detected {1}", Device.Idiom, UIC.DisplayState.DisplayFormat2));
                }
				UIC.PlatformDepended.API.DisplayPlatformApi.UpdateDisplayFormat(ref UIC.DisplayState.DisplayFormat2);
                UIC.Managers.InputTypeManager.OnDisplayFormat(UIC.DisplayState.DisplayFormat2);
                // ForceIsDesktop follows the raw idiom, not the format the platform API may have
                // adjusted.
                UIC.DisplayState.ForceIsDesktop = (Device.Idiom == Xamarin.Forms.TargetIdiom.Desktop);
            }
            catch (Exception ex)
            {
                // A failure is only logged; any assignments made before the throw stay in effect.
                if (CPC.Engines.Log.g_EngineLog != null) { CPC.Engines.Log.WriteLine("Init2 crash: " + ex.ToString()); }
            }
        }

        
    }
}
