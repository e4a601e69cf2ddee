/*
 * Application context for the gamma editor. It hands the loader and a new CalIOPrompt to the base
 * context and reports three version values, each read once and then cached in a field. The GUI
 * task overrides mostly throw NotSupportedException. ShowWallConfigWindow, UpdateUILanguage and
 * ShowPatternWindowSecondaryScreen instead return without doing anything, so callers of those
 * three carry on.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Threading;
using Cal.CalIO;
using CalAppPlatform;
using CalMAN_Workflow;
using CalUI;

namespace GammaEditor
{
    
    public class GammaAppContext : CalAppContext
    {

        /// <summary>
        /// Null until the matching property is first read. Access is not locked, so two first reads
        /// at the same time may each compute the value, and both get the same result.
        /// </summary>
        private Version _UIVersion = null;
        private Version _IOVersion = null;
        private string _DLLVersion = null;
        /// <summary>
        /// The base constructor receives the loader and a fresh CalIOPrompt.
        /// </summary>
        public GammaAppContext(Dispatcher uiDispatcher, Bootstrapper loader)
            : base(loader, new CalIOPrompt())
        {
        }
        public override Version UIVersion
        {
            get
            {
                // Takes the version of the assembly that contains this class, which is the editor
                // itself.
                if (_UIVersion == null)
                    _UIVersion = Assembly.GetExecutingAssembly().GetName().Version;
                return _UIVersion;
            }
        }
        public override Version IOVersion
        {
            get
            {
                // Takes the version of the assembly that defines CalDataSet, so it follows that
                // library rather than this application.
                if (_IOVersion == null)
                    _IOVersion = Assembly.GetAssembly(typeof(CalDataSet)).GetName().Version;
                return _IOVersion;
            }
        }
        public override string DLLVersion
        {
            get
            {
                // Read from the bootstrapped loader. If the loader reports null, nothing is cached
                // and the loader is asked again on the next read.
                if (_DLLVersion == null)
                    _DLLVersion = _Bootstrapped.Loader.Version;
                return _DLLVersion;
            }
        }
        #region GUI Tasks
        /// <summary>
        /// Each task in this region that throws NotSupportedException makes shared workflow code
        /// that calls it fail loudly instead of silently doing nothing.
        /// </summary>
        public override void ShowMeterProfiler()
        {
            throw new NotSupportedException();
        }
        public override void ShowGamutTargetEditor()
        {
            throw new NotSupportedException();
        }
        public override void ShowDiscIR_Editor()
        {
            throw new NotSupportedException();
        }
        public override void ShowLevelsEditor()
        {
            throw new NotSupportedException();
        }
        public override void ShowAboutWindow()
        {
            throw new NotSupportedException();
        }
        public override void ShowPreferences()
        {
            throw new NotSupportedException();
        }
        public override void ShowLogging()
        {
            throw new NotSupportedException();
        }
        public override void ShowLicensing()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindMeter()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindMeterUSB()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindSource()
        {
            throw new NotSupportedException();
        }
        
        public override void ShowFindDisplay()
        {
            throw new NotSupportedException();
        }
        public override void ShowStartCalibration()
        {
            throw new NotSupportedException();
        }
        public override void ShowSaveCalibration()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindCalibration()
        {
            throw new NotSupportedException();
        }
        public override void EditCalibration()
        {
            throw new NotSupportedException();
        }
        public override void ImportTargets()
        {
            throw new NotSupportedException();
        }
        public override void ImportDVGoldenReference()
        {
            throw new NotSupportedException();
        }
        public override void ExportTargets()
        {
            throw new NotSupportedException();
        }
        public override void ExportJSON(string path)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The overloads that take arguments throw in the same way and ignore their arguments.
        /// </summary>
        public override void ShowStartCalibration(string workflowPath)
        {
            throw new NotSupportedException();
        }
        public override void EditCurrentIdentity()
        {
            throw new NotSupportedException();
        }
        public override void EditCurrentCalibrator()
        {
            throw new NotSupportedException();
        }
        public override void EditCurrentClient()
        {
            throw new NotSupportedException();
        }
        public override void EditCurrentLocation()
        {
            throw new NotSupportedException();
        }
        
        public override void EditCurrentDisplaySystem()
        {
            throw new NotSupportedException();
        }
        public override void EditCurrentDisplay()
        {
            throw new NotSupportedException();
        }
        public override void NewDisplaySystem(bool isArray)
        {
            throw new NotSupportedException();
        }
        public override void ShowDDC_Window()
        {
            throw new NotSupportedException();
        }
        public override void ShowPatternWindow()
        {
            throw new NotSupportedException();
        }
        protected override void ShowLicenseDisplayClient(CalDisplay display)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindMeter(int serialMask)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindSource(int sourceID, string sourceArg)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindSource(int sourceID, ConnectionMethod connectType, string sourceArg)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindDisplay(int displayID, string displayArg)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindDisplay(int displayID, ConnectionMethod connectType, string displayArg)
        {
            throw new NotSupportedException();
        }
        public override void ShowLoadReportTemplate()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindClient()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Empty on purpose in effect: a call succeeds with no effect, unlike the throwing tasks
        /// around it.
        /// </summary>
        public override void ShowWallConfigWindow()
        {
        }
        public override Bitmap[] ScrapeActiveCharts()
        {
            throw new NotSupportedException();
        }
        public override void ShowFindSource(int sourceID)
        {
            throw new NotSupportedException();
        }
        public override void ShowFindDisplay(int displayID)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// No-op, so a language change does not refresh anything in this context.
        /// </summary>
        public override void UpdateUILanguage()
        {
        }
        /// <summary>
        /// No-op, like ShowWallConfigWindow.
        /// </summary>
        public override void ShowPatternWindowSecondaryScreen()
        {
        }
        #endregion GUI Tasks
    }
}
