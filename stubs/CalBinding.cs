// A small replacement for the calibration suite's chart binding library (CalBinding), which is not
// here: a series colour, kept for the chart.
using System.Drawing;

namespace CalBinding
{
    public class UniformSeriesColor
    {
        public UniformSeriesColor(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}
