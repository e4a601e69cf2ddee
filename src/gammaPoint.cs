/*
 * Pairs an x and y value. yPoint is derived through Formulas.GammaAbsolute(yVal, xVal), with y
 * passed first.
 */
using Cal.CalIO;

namespace GammaEditor
{
    public struct gammaPoint
    {
        public double xVal { get; set; }
        public double yVal { get; set; }
        public double yPoint { get { return Formulas.GammaAbsolute(yVal, xVal); } }
        
    }
}
