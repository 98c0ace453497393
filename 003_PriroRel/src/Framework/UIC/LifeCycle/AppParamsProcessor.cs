using System.Text.RegularExpressions;

namespace UIC.LifeCycle
{
    /// <summary>
    /// Start parameters of the application, given as separate arguments or as one command line.
    /// </summary>
    public class AppParamsProcessor
    {
        public static readonly AppParamsProcessor _m = new AppParamsProcessor();

        /// <summary>
        /// The data folder given by -datafolder=&lt;path&gt; (quoted if it holds spaces); null when not given.
        /// </summary>
        public string ForceDataFolder;

        public void SetParams(string[] args)
        {
            ForceDataFolder = null;
            if (args == null)
                return;
            Match m = Regex.Match(string.Join(" ", args), "-datafolder=(?:\"([^\"]*)\"|(\\S+))", RegexOptions.IgnoreCase);
            if (m.Success)
                ForceDataFolder = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
        }
    }
}
