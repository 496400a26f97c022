/*
 * Turns a font size into a rounded integer 80 percent as large, for use as a corner radius.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SomniumConfig.Converters
{
    public class FontSizeToCornerRadiusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double: 23.0 gives 18.4, which rounds to 18; a boxed int
            // fails the cast.
            return (int)Math.Round((double)value * 0.8);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value;
        }
    }

}
