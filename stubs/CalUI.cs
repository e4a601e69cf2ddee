// Stand-ins for the calibration suite's user interface library (CalUI), which is not here: the
// chart renderer and the WPF provider. They draw nothing.
using System.Windows.Controls;
using CalAppPlatform;
using CalMAN_Workflow;

namespace CalUI
{
    /// <summary>Stand-in for the line chart renderer: it holds the chart's view model.</summary>
    public class LineChart : Control
    {
        public BaseChartVM ChartVM { get; set; }
    }

    /// <summary>Stand-in for the suite's WPF user interface provider.</summary>
    public class WPF_UI_Provider : UI_Provider { }
}
