/*
 * Converts between an ObservableCollection<string> and one multi-line string, one item per line,
 * for two-way binding to a text property.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class ListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(string))
                throw new InvalidOperationException("The target must be a String");
            // Throws InvalidCastException when value is not an ObservableCollection<string>; an
            // empty collection gives an empty string.
            return string.Join("\r\n", ((ObservableCollection<string>)value).ToArray());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType != typeof(ObservableCollection<string>))
                throw new InvalidOperationException("The target must be an ObservableCollection<string>");
            ObservableCollection<string> plist = new ObservableCollection<string>();
            // Splits on carriage returns, turns each leftover newline into a space, trims, and
            // drops blank entries. For example, "a\r\n\r\nb " gives ["a", "b"], but "a\nb" with no
            // carriage return stays one item, "a b".
            foreach (var p in value.ToString().Split('\r'))
            {
                var np = p.Replace('\n', ' ');
                np = np.Trim();

                if (!string.IsNullOrEmpty(np))
                {
                    plist.Add(np);
                }
            }

            return plist;
        }
    }
}
