/*
 * Works out the base font size and high-resolution mode for the running platform. It feeds them,
 * together with the user's font-size options, the pixel density and the screen size, into
 * Dimentions.Init and then raises the font-size update. The base starts as the Small named size
 * with Auto high-res mode, and each platform case may replace one or both. OSD transparency is
 * read from the shared background manager.
 */
using Xamarin.Forms;
using UIC.PlatformDepended;
using UIC.PlatformDepended.API;
using CPC.Customization;
using UIC;
using UIC.AppWindows;

namespace PriroRel.PlatformDependedCode
{
    abstract class FtvDisplayPlatformApi : IDisplayPlatformApi
    {
		
		public override void UpdateFontSize()
		{
			Dimentions.EHighResMode Hrm = Dimentions.EHighResMode.Auto;
			double baseFont = Device.GetNamedSize(NamedSize.Small, typeof(Label));

			var displayState = AppWindowsManager.MainWindow != null ? AppWindowsManager.MainWindow.DisplayState : null;

			// Without a main window the DIP size is 1.0, and further down the screen width and
			// height are passed as 0.
			double DipSize = (displayState == null) ? 1.0 : DisplayState.DipToPixels(1.0);

			switch (GlobalCPC.CpcPlatform)
			{
				case ECpcPlatform.FormsUniversal:
					// FormsUniversal keeps Auto high-res mode and uses Caption on TV and Header on
					// every other format.
					if (UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.TV)
					{ baseFont = Device.GetNamedSize(NamedSize.Caption, typeof(Label)); }
					else
					{ baseFont = Device.GetNamedSize(NamedSize.Header, typeof(Label)); }
					break;
				case ECpcPlatform.Uwp:

					baseFont = Device.GetNamedSize(NamedSize.Caption, typeof(Label));
					Hrm = Dimentions.EHighResMode.On;
					break;
				case ECpcPlatform.Win32:
				case ECpcPlatform.Wpf:
				case ECpcPlatform.WinForms:
					baseFont = Device.GetNamedSize(NamedSize.Caption, typeof(Label));
					Hrm = Dimentions.EHighResMode.On;
					break;
				// Android keeps the Small base font and only switches high-res mode on.
				case ECpcPlatform.Android:
					Hrm = Dimentions.EHighResMode.On;
					break;
				case ECpcPlatform.iOs:
					Hrm = Dimentions.EHighResMode.On;
					// Both arms use the Default named size, so on iOS the display format does not
					// change the base font.
					if (UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.Handphone)
					{ baseFont = Device.GetNamedSize(NamedSize.Default, typeof(Label)); }
					else
					{ baseFont = Device.GetNamedSize(NamedSize.Default, typeof(Label)); }

					break;
				case ECpcPlatform.MacOs:
					Hrm = Dimentions.EHighResMode.On;
					baseFont = Device.GetNamedSize(NamedSize.Default, typeof(Label));
					break;
			}
			if (CPC.UILog.IsLogEnabled)
			{
				CPC.UILog.Log(string.Format("Display font base {0} small {1} def {2} med {3}", baseFont,
					Device.GetNamedSize(NamedSize.Default, typeof(Label)),
					Device.GetNamedSize(NamedSize.Small, typeof(Label)),
					Device.GetNamedSize(NamedSize.Medium, typeof(Label))));
			}

			// FontSize and FontSize2 are percentages, so 100 becomes a factor of 1.0 and 125
			// becomes 1.25. The large-screen flag is true for the TV and Computer formats.
			Dimentions.Init(UIC.Options.FontSize / 100.0, UIC.Options.FontSize2 / 100.0, DipSize, 
                UIC.DisplayState.OrigenalScaledDensity,
                UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.TV || UIC.DisplayState.DisplayFormat2 == UIC.EDisplayFormat.Computer, 
                baseFont, displayState != null ? (int)displayState.ScreenWidthPixels : 0,
                displayState != null ? (int)displayState.ScreenHeightPixels : 0, Hrm,
                UIC.Managers.InputTypeManager.bTouchPressent
                );

            Dimentions.RaiseUpdateFontSize();

            
        }

        public override int GetCurrentOsdTransparency()
        {
            return ProgSharedRes.WFBackgroudManager.GetOsdTransparency();
        }

    }
    
}
