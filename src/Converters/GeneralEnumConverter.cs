/*
 * Converts between enum members and their underlying values, with the enum Type passed as the
 * converter parameter. Without a Type parameter, Convert returns null and ConvertBack returns 0.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace FillBlank.Converters
{
    public class GeneralEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum returnEnum = null;
            if (parameter is Type)
            {
                // Enum.Parse accepts a member name or a numeric string, so an input of 3 becomes
                // the member whose value is 3.
                returnEnum = (Enum)Enum.Parse((Type)parameter, value.ToString());
            }
            return returnEnum;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int returnEnum = 0;
            if (parameter is Type)
            {
                returnEnum = (int)Enum.Parse((Type)parameter, value.ToString());
            }
            return returnEnum;
        }
    }
}
