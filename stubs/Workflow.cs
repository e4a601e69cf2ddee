// A small replacement for the calibration suite's workflow library, which is not here: the app
// context that the suite's screens hang on, and the chart settings and view model base that the
// chart renderer reads.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using Cal.CalIO;
using CalAppPlatform;
using CalBinding;

namespace CalMAN_Workflow
{
    /// <summary>
    /// The suite's application: its screens are abstract, for the host program to give.
    /// </summary>
    public abstract class CalAppContext
    {
        protected Bootstrapper _Bootstrapped;

        protected CalAppContext(Bootstrapper bootstrapped, CalIOPrompt prompt)
        {
            _Bootstrapped = bootstrapped;
            CurrentContext = bootstrapped.GetNewContextManager(prompt).GetNewContext(new OptionsMaster(GetType().Name));
        }

        internal CalContext CurrentContext { get; }

        public abstract Version UIVersion { get; }
        public abstract Version IOVersion { get; }
        public abstract string DLLVersion { get; }
        public abstract void ShowMeterProfiler();
        public abstract void ShowGamutTargetEditor();
        public abstract void ShowDiscIR_Editor();
        public abstract void ShowLevelsEditor();
        public abstract void ShowAboutWindow();
        public abstract void ShowPreferences();
        public abstract void ShowLogging();
        public abstract void ShowLicensing();
        public abstract void ShowFindMeter();
        public abstract void ShowFindMeter(int serialMask);
        public abstract void ShowFindMeterUSB();
        public abstract void ShowFindSource();
        public abstract void ShowFindSource(int sourceID);
        public abstract void ShowFindSource(int sourceID, string sourceArg);
        public abstract void ShowFindSource(int sourceID, ConnectionMethod connectType, string sourceArg);
        public abstract void ShowFindDisplay();
        public abstract void ShowFindDisplay(int displayID);
        public abstract void ShowFindDisplay(int displayID, string displayArg);
        public abstract void ShowFindDisplay(int displayID, ConnectionMethod connectType, string displayArg);
        public abstract void ShowStartCalibration();
        public abstract void ShowStartCalibration(string workflowPath);
        public abstract void ShowSaveCalibration();
        public abstract void ShowFindCalibration();
        public abstract void EditCalibration();
        public abstract void ImportTargets();
        public abstract void ImportDVGoldenReference();
        public abstract void ExportTargets();
        public abstract void ExportJSON(string path);
        public abstract void EditCurrentIdentity();
        public abstract void EditCurrentCalibrator();
        public abstract void EditCurrentClient();
        public abstract void EditCurrentLocation();
        public abstract void EditCurrentDisplaySystem();
        public abstract void EditCurrentDisplay();
        public abstract void NewDisplaySystem(bool isArray);
        public abstract void ShowDDC_Window();
        public abstract void ShowPatternWindow();
        public abstract void ShowPatternWindowSecondaryScreen();
        protected abstract void ShowLicenseDisplayClient(CalDisplay display);
        public abstract void ShowLoadReportTemplate();
        public abstract void ShowFindClient();
        public abstract void ShowWallConfigWindow();
        public abstract Bitmap[] ScrapeActiveCharts();
        public abstract void UpdateUILanguage();
    }

    public class ChildWindowBaseVM
    {
        public ChildWindowBaseVM(CalAppContext appContext)
        {
            ChildCalContext = appContext.CurrentContext;
        }

        public CalContext ChildCalContext { get; }
    }

    public enum AxisMode { Manual }

    public enum AxisType { Linear }

    /// <summary>An axis range that starts at zero.</summary>
    public class ZeroRootedAxis
    {
        public ZeroRootedAxis(int max)
        {
            Max = max;
        }

        public double Min { get; set; }
        public double Max { get; set; }
        public double Tick { get; set; }
    }

    public class AxisProperty
    {
        public AxisProperty(ZeroRootedAxis y)
        {
            Y = y;
        }

        public AxisMode CurrentMode { get; set; }
        public ZeroRootedAxis Y { get; }
    }

    public enum ChartSubType { CustomGammaAbsolute, CustomGammaRelative }

    public class SubTypeChartProperty : INotifyPropertyChanged
    {
        ChartSubType selectedSubType;

        public SubTypeChartProperty(ChartSubType[] subTypes)
        {
            selectedSubType = subTypes[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ChartSubType SelectedSubType
        {
            get { return selectedSubType; }
            set
            {
                selectedSubType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSubType)));
            }
        }
    }

    public enum RunType { GrayScale }

    /// <summary>Stand-in: the run types offered to the chart renderer.</summary>
    public class RunTypeProperty
    {
        public RunTypeProperty(RunType[] runTypes, CalAppContext appContext) { }
    }

    public enum CheckBoxTypes { ShowTargets, Interactive, ShowTitle }

    public class CheckBoxProperty
    {
        public CheckBoxProperty(CheckBoxTypes type) { }

        public bool IsRequested { get; set; }
        public bool IsBoxEnabled { get; set; }
    }

    public enum ChartStyle { None, LineLine }

    /// <summary>Stand-in: the chart styles offered to the chart renderer.</summary>
    public class ChartStyleProperty
    {
        public ChartStyleProperty(ChartStyle[] styles) { }
    }

    public interface IBaseChartWindow { }

    public interface IBaseLineChartWindow { }

    public interface IBarLineColumnVM { }

    /// <summary>
    /// A chart's view model: the series that the renderer draws, built by SetMeasured and
    /// SetTargets.
    /// </summary>
    public abstract class BaseChartVM
    {
        protected BaseChartVM(IBaseChartWindow chartWindow, ChildWindowBaseVM childWindowContext)
        {
            ChartWindow = chartWindow;
            ChildWindowContext = childWindowContext;
        }

        public IBaseChartWindow ChartWindow { get; }
        public ChildWindowBaseVM ChildWindowContext { get; }
        public List<SeriesBindingInfo> MeasuredBindings { get; protected set; }
        public List<SeriesBindingInfo> TargetBindings { get; protected set; }
        public AxisType XAxisType { get; protected set; }
        public AxisType YAxisType { get; protected set; }

        public abstract void SetMeasured();
        public abstract void SetTargets();

        protected virtual AxisType GetXAxisType()
        {
            return XAxisType;
        }
    }

    /// <summary>
    /// One series for the chart: the collection at Path on Source, X from PositionPath and Y from
    /// Position.
    /// </summary>
    public class SeriesBindingInfo
    {
        public SeriesBindingInfo(object source, string path, string positionPath,
            Expression<Func<MeasureDataPoint, double>> position, UniformSeriesColor color = null)
        {
            Source = source;
            Path = path;
            PositionPath = positionPath;
            Position = position;
            Color = color;
        }

        public object Source { get; }
        public string Path { get; }
        public string PositionPath { get; }
        public Expression<Func<MeasureDataPoint, double>> Position { get; }
        public UniformSeriesColor Color { get; }
        public ChartStyle SeriesDisplayType { get; set; }
        public TimeSpan TransitionDuration { get; set; }
    }
}
