/*
 * Maps a bool to Visibility by comparing its lowercase text with the lowercased string parameter,
 * so a parameter of "false" shows the element only when the value is false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SomniumConfig.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((bool)value).ToString().ToLower() == ((string)parameter).ToLower() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Back-conversion ignores the parameter: only Visible becomes true.
            return (Visibility)value == Visibility.Visible;
        }
    }


}
