/*
 * Shows a stimulus level as text, replacing the exact near-black and near-white constants with
 * localized labels. ConvertBack parses those labels, or plain numbers, back to a double.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Cal.CalIO;
using CalAppPlatform;
using CalMAN_Workflow;
using GammaEditor.Properties;

namespace GammaEditor
{
    [ValueConversion(typeof(double), typeof(string))]         
    public class NearEndPointConverters : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This unboxing cast throws if the bound value is not a double.
            var realValue = (double)value;
            if (realValue == CustomGammaSpline.NearBlack)
            {
                return Localizer.LOC("NEAR_BLACK");
            }
            if (realValue == CustomGammaSpline.NearWhite)
            {
                return Localizer.LOC("NEAR_WHITE");
            }

            // Writes at most four decimals, so 0.123456 becomes "0.1235" and 0.5 becomes "0.5".
            return realValue.ToString(@"0.####");

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var v = value as string;
            double temp;
            if (v == Localizer.LOC("NEAR_BLACK"))
            {
                return CustomGammaSpline.NearBlack;
            }
            if (v == Localizer.LOC("NEAR_WHITE"))
            {
                return CustomGammaSpline.NearWhite;
            }
            // Parses with the current culture, not the culture argument.
            if (double.TryParse(v, out temp))
            {
                return temp;
            }

            // UnsetValue tells the binding there is no value, so the source keeps its old value.
            return DependencyProperty.UnsetValue;
        }
    }
}
