/*
 * Builds the editor's runtime from a loader XML path. It creates a bootstrapper, the gamma app
 * context and a config manager, then a context whose options use the custom spline formula, and a
 * chart window over that context. Adding or removing a curve goes through the config manager and
 * then reassigns Options.CustomGamma, which the chart view model watches.
 */
using System;
using System.ComponentModel;
using Cal.CalIO;
using CalAppPlatform;
using CalWinCOM;
using CalUI;
using System.Windows.Threading;
using CalMAN_Workflow;


namespace GammaEditor
{
    public class GammaEditorVM : INotifyPropertyChanged
    {
        Bootstrapper theLoader;
        CalMAN_Workflow.CalAppContext currentAppContext;

        OptionsMaster editorOptions;

        ContextManager contextManager;

        public ConfigurationManager ConfigManager { get; private set; }
        public CalContext GammaContext { get; private set; }
        public CalMAN_Workflow.CalAppContext CurrentAppContext { get { return currentAppContext; } private set { currentAppContext = value; } }

        public event PropertyChangedEventHandler PropertyChanged;

        public GammaEditWindow GammaEditChart { get; private set; }

        public GammaEditorVM(string loaderXML_Path)
        {
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so this constructor must
            // run on the UI thread.
            var dispatch = Dispatcher.CurrentDispatcher;
            var sync = new DispatcherSynchronizationContext();
            LoaderInfo info = new LoaderInfo(loaderXML_Path);
            WinCOM_Bootstrapper bootstrap = new WinCOM_Bootstrapper(info, Environment.UserName, DateTime.Now);
            theLoader = new Bootstrapper(bootstrap, sync);
            CurrentAppContext = new GammaAppContext(dispatch, theLoader);

            ConfigManager = theLoader.ConfigManager;

            contextManager = theLoader.GetNewContextManager(new CalIOPrompt());

            editorOptions = new OptionsMaster("Gamma Editor");
            // Set before GetNewContext so the new context starts with the custom spline formula.
            editorOptions.GammaFormula = GammaFormulas.CustomSpline;

            GammaContext = contextManager.GetNewContext(editorOptions);

            GammaEditChart = new GammaEditWindow(GammaContext, CurrentAppContext);


        }

        public void AddNewGammaCurve()
        {
            var newGamma = new CustomGammaSpline() { Name = "Untitled" };
            ConfigManager.AddGamma(newGamma);

            // Making the new curve current lets the chart rebuild its series for it.
            GammaContext.Options.CustomGamma = newGamma;
        }
        public void RemoveGammaCurve()
        {
            CustomGammaSpline currentCurve = GammaContext.Options.CustomGamma;
            // A curve that is not editable is kept, but the selection still moves to the first
            // supported gamma. That index access throws if the list is empty.
            if (currentCurve.Editable == true)
            {
                ConfigManager.RemoveCurrentCurve(currentCurve);
            }

            var first = ConfigManager.SupportedGammas[0];
            GammaContext.Options.CustomGamma = first;
        }
        #region Property Changed 
        protected void OnPropertyChanged(string propertyName)
        {
            var temp = PropertyChanged;
            if (null != temp) temp(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Property Changed
    }
}
