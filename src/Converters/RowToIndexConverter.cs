/*
 * Turns a DataGridRow into its one-based position for row numbering, and also works as a markup
 * extension so XAML can use it without a resource entry.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace FillBlank.Converters
{
    public class RowToIndexConverter : MarkupExtension, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Shared instance, created on the first ProvideValue call and handed to every later XAML
        /// use.
        /// </summary>
        private static RowToIndexConverter converter;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DataGridRow row = value as DataGridRow;
            if (row != null)
            {
                // GetIndex counts from 0, so the first row shows 1.
                return row.GetIndex() + 1;
            }
            // Any value that is not a row, including null, gives -1.
            return -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            if (converter == null)
            {
                converter = new RowToIndexConverter();
            }
            return converter;
        }
    }
}
