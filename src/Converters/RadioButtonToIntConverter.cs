/*
 * Binds a group of radio buttons to one integer: each button's string parameter is its number, and
 * a button is checked when the bound value equals that number.
 */
using System;
using System.Windows.Data;

namespace SomniumConfig.Converters
{
    public class RadioButtonToIntConverter : IValueConverter
    {

        /// <summary>
        /// A value of 2 with parameter "2" gives true; the value must be a boxed int, because a
        /// boxed long 2 does not equal int 2.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value = int
            // parameter = int
            return value.Equals(int.Parse((string)parameter));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a newly checked button writes its number back; unchecking returns DoNothing, so
            // it cannot overwrite the value just set by the checked sibling.
            if ((bool)value) return int.Parse((string)parameter);
            return Binding.DoNothing;
        }
    }

}
