/*
 * Supplies localization data on Windows. Text files are read from a resources folder under the
 * application path. The region comes from the current culture's two-letter language code, and the
 * default language and two-char ID are fixed fallbacks.
 */
using System;
using System.IO;
using System.Globalization;
using Tools;
using CPC.PlatformDepended;
using BaseTypes;

namespace AlneTia
{
    class NetServiceLocalization : ILocalization
    {
        #region ILocalization
        public string ReadLocalizationText(string name)
        {
            // A name with no extension gets ".txt", so "de" reads "de.txt", while "de.lng" is kept
            // as is. Returns null when the file is absent.
            if (Path.GetExtension(name) == "") name += ".txt";
            String path = Path.Combine(Tools.MyFolders.GetApplicationPath().OpenDirInfo("ProgResources\\Images").GetPath(), name);
            if (!File.Exists(path)) return null;
            return File.ReadAllText(path);
        }

        public virtual LanguageID GetLocDefaultLanguageID()
        {
            Console.WriteLine("GetLocDefaultLanguageID not impl!");
            return LanguageID.Default();
        }

        public virtual string Get2CharsIDOfLocalization()
        {
            return "en";
        }
        public string GetLocalRegion()
        {
            return Win32GetLocalRegion();
        }
        #endregion

        public static  string Win32GetLocalRegion()
        {
            bool bProgReg = true;

            // Returns the lowercased two-letter language code of the current culture, so de-AT
            // gives "de". If that throws, the exception is logged and "us" is returned.
            string str = "us";
            try
            {
                if (bProgReg)
                    str = Tools.CfgString.ToLower(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                else
                    str = Tools.CfgString.ToLower(CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

            }
            catch (Exception ex)
            {
                Tools.StartupLog.stWriteLine("loc: GetRegion ex " + ex.ToString());
            }
            return str;
        }
    }
}
