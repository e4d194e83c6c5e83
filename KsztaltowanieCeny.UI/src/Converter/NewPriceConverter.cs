/*
 * Chooses a brush by comparing the first two values of a multi-binding. It returns red when the
 * first is larger, black when they are equal and green when it is smaller. It returns null when
 * the first value is not a decimal.
 */
namespace KsztaltowanieCeny.UI.Converter
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    public class NewPriceConverter : IMultiValueConverter
    {
        /// <summary>
        /// These brushes are static, so every call and every binding shares the same three
        /// instances.
        /// </summary>
        private static SolidColorBrush changeColorRed = new SolidColorBrush(Colors.Red);
        private static SolidColorBrush changeColorGreen = new SolidColorBrush(Colors.Green);
        private static SolidColorBrush changeColorBlack = new SolidColorBrush(Colors.Black);

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var firstValue = values[0];

            // Only the first value's type is checked. The second value is cast unconditionally, so
            // it must also be a boxed decimal.
            if (firstValue is decimal)
            {
                // Example: 12.50 against 10.00 gives red, 10.00 against 10.00 gives black and 8.00
                // against 10.00 gives green.
                if ((decimal)values[0] > (decimal)values[1])
                {
                    return changeColorRed;
                }

                if ((decimal)values[0] == (decimal)values[1])
                {
                    return changeColorBlack;
                }

                return changeColorGreen;
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
