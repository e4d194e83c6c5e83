/*
 * Passes a multi-binding's values on as one object array and supports one-way binding only.
 */
using System;
using System.Windows.Data;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class ViewModelDataConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Clone makes a shallow copy: a new array holding the same value references.
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
