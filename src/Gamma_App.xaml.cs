/*
 * Runs the editor as a single instance. It holds a machine-wide named mutex while the app runs,
 * loads branding and language resources, installs the WPF UI provider and shows the main editor
 * modally. The mutex is released after that window closes.
 */
using System.Threading;
using System.Windows;
using System.Xml;
using CalAppPlatform;
using CalMAN_Workflow;
using CalUI;
using CalIO = Cal.CalIO;

namespace GammaEditor
{ 
    public partial class Gamma_App : Application
    {
        /// <summary>
        /// The "Global\" prefix makes the mutex visible across all user sessions on the machine.
        /// </summary>
        const string mutex_id = @"Global\{91D4EBC3-545A-493E-999B-2BC06DB84D90}";
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            using (Mutex onlyOne = new Mutex(false, mutex_id))
            {
                bool grabbed = false;
                try
                {
                    try
                    {
                        // Waits at most 2000 ms. If another process still holds the mutex, this
                        // process reports it and shuts down.
                        grabbed = onlyOne.WaitOne(2000, false);
                        if(grabbed == false)
                        {
                            MessageBox.Show("CalMAN core resources are already in use.");
                            this.Shutdown();
                            return;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // The wait still acquired the mutex, so it must be released below.
                        grabbed = true;
                    }
                
                    XmlDocument brandInfo = new XmlDocument();
                    // Both config files are opened by relative paths, so they resolve against the
                    // current working directory.
                    brandInfo.Load("Config\\BrandInfo.ccfx");
                    Util.navBrandInfo = brandInfo.CreateNavigator();

                    CalIO.LanguageManager.LoadLanguageSets(new CalIO.LoaderInfo("Loader.ccfx"));
                    Localizer.LocalizerObj = CalIO.LanguageSetLocalizer.GetLocalizer();

                    UI_Provider.Provider = new WPF_UI_Provider();

                    var gamma_window = new MainGammaEditor();


                    Application.Current.MainWindow = gamma_window;
                    Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
                    // ShowDialog blocks until the editor closes, so the finally block, and the
                    // mutex release, runs only then.
                    gamma_window.ShowDialog();
                }
                finally
                {
                    // Releases only if owned, because ReleaseMutex throws when called by a thread
                    // that does not own the mutex.
                    if(grabbed == true)
                    {
                        onlyOne.ReleaseMutex();
                    }
                }
                
            }
        }

       
    }
}
