/*
 * Filters a read-only observable collection of custom gamma points for binding. It drops the
 * points whose stimulus percentage is exactly 0 or 1, so only the interior points reach the
 * target. Conversion works in one direction only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Collections.Generic;
using Cal.CalIO;
using CalMAN_Workflow;
using System.Collections.ObjectModel;
using GammaEditor.Properties;

namespace GammaEditor
{
    [ValueConversion(typeof(ReadOnlyObservableCollection<CustomGammaPoint>), typeof(List<CustomGammaPoint>))]
    public class EndPointConverters : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var returnData = new List<CustomGammaPoint>();
            // A value of any other type, or null, yields an empty list rather than null.
            var readOnly = value as ReadOnlyObservableCollection<CustomGammaPoint>;
            if (readOnly != null)
            {
                foreach (var p in readOnly)
                {
                    // Exact double comparison, so a point at 0.9999 is kept.
                    if (p.StimulusPercentage != 0 && p.StimulusPercentage != 1)
                    {
                        returnData.Add(p);
                    }
                }

            }
            return returnData;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new Exception("Not Implemented");
        }
    }
}
