/*
 * Converter that shows an element when a bool, written as text, matches the converter parameter
 * ignoring case, and collapses it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SomniumConfig.Converters
{
    public class BoolToVisibilityComparer : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value of true with parameter "True" gives Visible, and true with "false" gives
            // Collapsed; a null parameter throws on ToLower.
            return ((bool)value).ToString().ToLower() == ((string)parameter).ToLower() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (Visibility)value == Visibility.Visible;
        }
    }

}
