using System.Reflection;

namespace UIC.LifeCycle
{
    /// <summary>
    /// The version of the running application, taken from its assembly.
    /// </summary>
    public static class AppVersion
    {
        /// <summary>
        /// "major.minor.build.revision"; "0.0.0.0" until Init.
        /// </summary>
        public static string Version = "0.0.0.0";

        public static void Init(Assembly app)
        {
            Version = app.GetName().Version.ToString();
        }
    }
}
