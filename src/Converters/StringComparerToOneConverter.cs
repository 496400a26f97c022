/*
 * Returns 1 when the value's text equals the string parameter and 0 otherwise; back-conversion
 * always yields the parameter itself.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SomniumConfig.Converters
{
    public class StringComparerToOneConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The comparison is ordinal and case-sensitive: value 3 with parameter "3" gives 1,
            // "abc" against "ABC" gives 0, and a null value throws.
            return value.ToString().Equals((string)parameter) ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (string)parameter;
        }
    }

}
