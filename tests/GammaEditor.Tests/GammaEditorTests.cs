/*
 * Tests for the gamma editor, each building its objects from the loader file copied beside the
 * test binaries. Boot loads a fresh curves list from disk on every call, so no test sees another
 * test's curve changes. The tests check the app context's version and refused screens, the gamma
 * exponent of a point, the chart axis ranges for each sub-type, and which chart series appear for
 * an editable or a read-only curve.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Cal.CalIO;
using CalAppPlatform;
using CalMAN_Workflow;
using CalWinCOM;
using GammaEditor;
using Xunit;

namespace GammaEditor.Tests
{
    public class GammaEditorTests
    {
        // Joins the objects as GammaEditorVM does, with a plain SynchronizationContext, since
        // Mono's DispatcherSynchronizationContext cannot be made.
        static Bootstrapper Boot()
        {
            var info = new LoaderInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Loader.ccfx"));
            // The stub WinCOM_Bootstrapper ignores the user name and start time and passes on only
            // the loader.
            return new Bootstrapper(new WinCOM_Bootstrapper(info, Environment.UserName, DateTime.Now), new SynchronizationContext());
        }

        [Fact]
        public void AppContextReportsLoaderVersionAndRefusesWorkflowScreens()
        {
            var context = new GammaAppContext(Dispatcher.CurrentDispatcher, Boot());

            Assert.Equal("1.0.0", context.DLLVersion);
            Assert.Throws<NotSupportedException>(() => context.ShowMeterProfiler());
        }

        [Fact]
        public void GammaPointGivesTheGammaExponent()
        {
            var point = new gammaPoint { xVal = 0.5, yVal = Math.Pow(0.5, 2.2) };

            // The exponent that takes 0.5 to 0.5^2.2 is 2.2, compared here to 10 decimal places.
            Assert.Equal(2.2, point.yPoint, 10);
        }

        [Fact]
        public void ChartAxisFollowsTheSubType()
        {
            var loader = Boot();
            var appContext = new GammaAppContext(Dispatcher.CurrentDispatcher, loader);
            // This context comes from the same loader as appContext, so both share one
            // ConfigurationManager, and its options get SupportedGammas[0] because they have no
            // curve yet.
            var gammaContext = loader.GetNewContextManager(new CalIOPrompt()).GetNewContext(new OptionsMaster("Gamma Editor"));
            var window = new GammaEditWindow(gammaContext, appContext);

            Assert.Equal(ChartSubType.CustomGammaRelative, window.SubTypeProps.SelectedSubType);
            // The mixed literals make a double[]; the relative view expects a Y range of 0.75 to 4
            // in steps of 0.25.
            Assert.Equal(new[] { 0.75, 4, 0.25 }, new[] { window.AxisProp.Y.Min, window.AxisProp.Y.Max, window.AxisProp.Y.Tick });

            window.SubTypeProps.SelectedSubType = ChartSubType.CustomGammaAbsolute;

            Assert.Equal(new[] { 0, 1, 0.1 }, new[] { window.AxisProp.Y.Min, window.AxisProp.Y.Max, window.AxisProp.Y.Tick });
        }

        [Fact]
        public void ChartSeriesFollowThePickedCurve()
        {
            var loader = Boot();
            var appContext = new GammaAppContext(Dispatcher.CurrentDispatcher, loader);
            var readOnly = loader.ConfigManager.SupportedGammas[0];
            // The parameterless constructor gives an editable 2.2 power-law curve with points at
            // 0, 0.01, 0.99 and 1.
            var editable = new CustomGammaSpline { Name = "Untitled" };
            loader.ConfigManager.AddGamma(editable);
            // The curve is set before GetNewContext, so the context keeps it instead of taking the
            // first supported curve.
            var options = new OptionsMaster("Gamma Editor") { CustomGamma = editable };
            var window = new GammaEditWindow(loader.GetNewContextManager(new CalIOPrompt()).GetNewContext(options), appContext);
            var chart = new GammaEditVM(window, new ChildWindowBaseVM(appContext));

            Assert.Equal("ChartData.Options.CustomGamma.GammaPoints", chart.MeasuredBindings.Single().Path);
            Assert.Equal("ChartData.Options.CustomGamma.SplinePoints", chart.TargetBindings.Single().Path);

            // Setting CustomGamma raises PropertyChanged, and after it the chart must drop the
            // measured series for the file's first curve.
            options.CustomGamma = readOnly;
            Assert.Empty(chart.MeasuredBindings);

            options.CustomGamma = editable;
            Assert.Single(chart.MeasuredBindings);
        }
    }
}
