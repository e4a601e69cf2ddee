// A small replacement for the calibration suite's application platform (CalAppPlatform), which is
// not here: the start-up objects, the localizer and the static settings that Gamma_App fills.
using System.Threading;
using System.Xml.XPath;
using Cal.CalIO;
using CalWinCOM;

namespace CalAppPlatform
{
    /// <summary>
    /// Holds the loader file's information and the curves of the curves file it names.
    /// </summary>
    public class Bootstrapper
    {
        public Bootstrapper(WinCOM_Bootstrapper comBootstrapper, SynchronizationContext uiContext)
        {
            Loader = comBootstrapper.Loader;
            ConfigManager = new ConfigurationManager(Loader.CustomGammaFile);
        }

        public LoaderInfo Loader { get; }
        public ConfigurationManager ConfigManager { get; }

        public ContextManager GetNewContextManager(CalIOPrompt prompt)
        {
            return new ContextManager(ConfigManager);
        }
    }

    public static class Localizer
    {
        public static LanguageSetLocalizer LocalizerObj { get; set; }

        public static string LOC(string key)
        {
            return LocalizerObj.Localize(key);
        }
    }

    public static class Util
    {
        public static XPathNavigator navBrandInfo { get; set; }
    }

    /// <summary>Stand-in for the suite's provider of user interface services.</summary>
    public abstract class UI_Provider
    {
        public static UI_Provider Provider { get; set; }
    }
}
