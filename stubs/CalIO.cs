// A small replacement for the calibration suite's I/O library (Cal.CalIO), which is not here:
// the loader file, the language texts, the custom gamma curves and the context that holds them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Cal.CalIO
{
    /// <summary>
    /// Reads the loader file. The paths inside it are relative to the loader file itself.
    /// </summary>
    public class LoaderInfo
    {
        public LoaderInfo(string path)
        {
            var root = XDocument.Load(path).Root;
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Version = (string)root.Attribute("Version");
            LanguageFile = Path.Combine(folder, (string)root.Element("LanguageFile"));
            CustomGammaFile = Path.Combine(folder, (string)root.Element("CustomGammaFile"));
        }

        public string Version { get; }
        public string LanguageFile { get; }
        public string CustomGammaFile { get; }
    }

    public static class LanguageManager
    {
        internal static readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

        public static void LoadLanguageSets(LoaderInfo loader)
        {
            Texts.Clear();
            foreach (var text in XDocument.Load(loader.LanguageFile).Root.Elements("Text"))
                Texts[(string)text.Attribute("Key")] = text.Value;
        }
    }

    public class LanguageSetLocalizer
    {
        readonly Dictionary<string, string> texts;

        LanguageSetLocalizer(Dictionary<string, string> texts)
        {
            this.texts = texts;
        }

        public static LanguageSetLocalizer GetLocalizer()
        {
            return new LanguageSetLocalizer(new Dictionary<string, string>(LanguageManager.Texts));
        }

        /// <summary>
        /// A key that the loaded set lacks gives the key itself.
        /// </summary>
        public string Localize(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }

    public static class Formulas
    {
        /// <summary>
        /// The gamma exponent that takes stimulus x to luminance y.
        /// </summary>
        public static double GammaAbsolute(double y, double x)
        {
            return Math.Log(y) / Math.Log(x);
        }
    }

    public class MeasureDataPoint
    {
        public MeasureDataPoint(double unitStimulusPercent, double yn)
        {
            UnitStimulusPercent = unitStimulusPercent;
            Yn = yn;
        }

        public double UnitStimulusPercent { get; }
        public double Yn { get; }
        public double GammaAbsolute { get { return Formulas.GammaAbsolute(Yn, UnitStimulusPercent); } }
    }

    public class CustomGammaPoint : MeasureDataPoint
    {
        public CustomGammaPoint(double stimulusPercentage, double yn) : base(stimulusPercentage, yn) { }

        public double StimulusPercentage { get { return UnitStimulusPercent; } }
    }

    /// <summary>
    /// A gamma curve: a monotone cubic spline through its points' (stimulus, Yn).
    /// </summary>
    public class CustomGammaSpline : INotifyPropertyChanged
    {
        public const double NearBlack = 0.01, NearWhite = 0.99;

        readonly ObservableCollection<CustomGammaPoint> points;
        string name;

        /// <summary>
        /// A new, editable curve on a 2.2 power law.
        /// </summary>
        public CustomGammaSpline()
            : this(null, true, new[] { 0, NearBlack, NearWhite, 1 }.Select(x => new CustomGammaPoint(x, Math.Pow(x, 2.2))))
        {
        }

        internal CustomGammaSpline(string name, bool editable, IEnumerable<CustomGammaPoint> points)
        {
            this.name = name;
            Editable = editable;
            this.points = new ObservableCollection<CustomGammaPoint>(points.OrderBy(p => p.StimulusPercentage));
            GammaPoints = new ReadOnlyObservableCollection<CustomGammaPoint>(this.points);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool Editable { get; }
        public ReadOnlyObservableCollection<CustomGammaPoint> GammaPoints { get; }

        /// <summary>
        /// The curve sampled at each 0.01 of stimulus.
        /// </summary>
        public List<MeasureDataPoint> SplinePoints
        {
            get { return Enumerable.Range(0, 101).Select(i => new MeasureDataPoint(i / 100.0, Interpolate(i / 100.0))).ToList(); }
        }

        /// <summary>
        /// Adds a point at x with the luminance that the spline gives there; false where the
        /// curve is read-only or has a point at x already.
        /// </summary>
        public bool AddNewGammaPoint(double x)
        {
            if (!Editable || points.Any(p => p.StimulusPercentage == x))
                return false;
            var point = new CustomGammaPoint(x, Interpolate(x));
            points.Insert(points.Count(p => p.StimulusPercentage < x), point);
            OnPointsChanged();
            return true;
        }

        /// <summary>
        /// Removes an interior point of an editable curve; 0 and 1 always stay.
        /// </summary>
        public void RemoveGammaPoint(CustomGammaPoint point)
        {
            if (Editable && point.StimulusPercentage != 0 && point.StimulusPercentage != 1 && points.Remove(point))
                OnPointsChanged();
        }

        /// <summary>
        /// Cubic Hermite interpolation with Fritsch-Butland slopes (the harmonic mean of the
        /// neighbouring secants, zero where they differ in sign), so the curve never turns back
        /// between rising points.
        /// </summary>
        double Interpolate(double x)
        {
            int k = Math.Max(0, Math.Min(points.Count - 2, points.Count(p => p.StimulusPercentage <= x) - 1));
            double x0 = points[k].StimulusPercentage, x1 = points[k + 1].StimulusPercentage;
            double h = x1 - x0, t = (x - x0) / h;
            return (1 + 2 * t) * (1 - t) * (1 - t) * points[k].Yn + t * (1 - t) * (1 - t) * h * Slope(k)
                + t * t * (3 - 2 * t) * points[k + 1].Yn + t * t * (t - 1) * h * Slope(k + 1);
        }

        double Slope(int k)
        {
            if (k == 0)
                return Secant(0);
            if (k == points.Count - 1)
                return Secant(k - 1);
            double before = Secant(k - 1), after = Secant(k);
            return before * after > 0 ? 2 * before * after / (before + after) : 0;
        }

        double Secant(int k)
        {
            return (points[k + 1].Yn - points[k].Yn) / (points[k + 1].StimulusPercentage - points[k].StimulusPercentage);
        }

        void OnPointsChanged()
        {
            OnPropertyChanged(nameof(GammaPoints));
            OnPropertyChanged(nameof(SplinePoints));
        }

        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The custom gamma curves of the curves file that the loader file names.
    /// </summary>
    public class ConfigurationManager
    {
        readonly string customGammaFile;

        internal ConfigurationManager(string customGammaFile)
        {
            this.customGammaFile = customGammaFile;
            SupportedGammas = new ObservableCollection<CustomGammaSpline>(
                XDocument.Load(customGammaFile).Root.Elements("Gamma").Select(gamma => new CustomGammaSpline(
                    (string)gamma.Attribute("Name"),
                    (bool)gamma.Attribute("Editable"),
                    gamma.Elements("Point").Select(p => new CustomGammaPoint((double)p.Attribute("Stimulus"), (double)p.Attribute("Yn"))))));
        }

        public ObservableCollection<CustomGammaSpline> SupportedGammas { get; }

        public void AddGamma(CustomGammaSpline gamma)
        {
            SupportedGammas.Add(gamma);
        }

        public void RemoveCurrentCurve(CustomGammaSpline gamma)
        {
            SupportedGammas.Remove(gamma);
        }

        public void SaveGammasToDisk()
        {
            new XElement("CustomGammas", SupportedGammas.Select(gamma => new XElement("Gamma",
                new XAttribute("Name", gamma.Name),
                new XAttribute("Editable", gamma.Editable),
                gamma.GammaPoints.Select(p => new XElement("Point",
                    new XAttribute("Stimulus", p.StimulusPercentage),
                    new XAttribute("Yn", p.Yn)))))).Save(customGammaFile);
        }
    }

    public enum GammaFormulas { CustomSpline }

    public class OptionsMaster : INotifyPropertyChanged
    {
        CustomGammaSpline customGamma;

        public OptionsMaster(string name) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public GammaFormulas GammaFormula { get; set; }

        public CustomGammaSpline CustomGamma
        {
            get { return customGamma; }
            set
            {
                customGamma = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CustomGamma)));
            }
        }
    }

    public class CalContext
    {
        internal CalContext(OptionsMaster options)
        {
            Options = options;
        }

        public OptionsMaster Options { get; }
        public CalDataSet Data { get; } = new CalDataSet();
    }

    public class ContextManager
    {
        readonly ConfigurationManager configManager;

        internal ContextManager(ConfigurationManager configManager)
        {
            this.configManager = configManager;
        }

        /// <summary>
        /// A new context on the options; options with no curve yet get the first supported one.
        /// </summary>
        public CalContext GetNewContext(OptionsMaster options)
        {
            if (options.CustomGamma == null)
                options.CustomGamma = configManager.SupportedGammas[0];
            return new CalContext(options);
        }
    }

    public class CalDataSet
    {
        public RunDataSet GrayScaleData { get; } = new RunDataSet();
    }

    public class RunDataSet
    {
        public LuminanceRampCollection Measurements { get; } = new LuminanceRampCollection();
    }

    /// <summary>
    /// A luminance run's measurements; only the name of its target collection is read here.
    /// </summary>
    public class LuminanceRampCollection
    {
        public string LuminanceTargetCollection { get; } = "LuminanceTargets";
    }

    /// <summary>Stand-in for the suite's user prompt.</summary>
    public class CalIOPrompt { }

    /// <summary>Stand-in for the suite's display device.</summary>
    public class CalDisplay { }

    /// <summary>Stand-in for the suite's ways of reaching a device.</summary>
    public enum ConnectionMethod { }
}
