/*
 * Converts a bound value to Visibility, hiding the element when the value's text parses as a
 * negative number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.Configuration
{
    internal sealed class NegativeValueToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value,
                               Type targetType,
                               object parameter,
                               System.Globalization.CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;
            double doubleHodnota = 0;
            // TryParse here uses the current culture, not the culture argument. Unparsable text
            // leaves 0, so "abc" and "0" both stay Visible, while "-3.5" gives Hidden.
            double.TryParse(value.ToString(), out doubleHodnota);
            bool boolPod = doubleHodnota < 0;
            if (boolPod == true)
                visibility = Visibility.Hidden;
            return visibility;
        }

        public object ConvertBack(object value,
                                   Type targetType,
                                   object parameter,
                                   System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
