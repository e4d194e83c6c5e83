/*
 * One-way binding converter that maps true to Visible and false to Hidden, for either a bool or a
 * nullable bool.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts at false, so null, a nullable without a value, or any non-bool input all give
            // Hidden.
            bool bValue = false;

            if (value is bool)
                bValue = (bool)value;
            else if (value is bool?)
            {
                bool? tmp = (bool?)value;
                bValue = tmp.HasValue ? tmp.Value : false;
            }

            // Hidden keeps the element's layout space reserved, unlike Collapsed.
            return (bValue) ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack always throws.
            throw new NotImplementedException();
        }
    }
}
