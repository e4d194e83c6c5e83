/*
 * Reformats a bound number for display. When CLOgolne.MarzaNarzut equals MarzaNarzut.Marza, it
 * returns value / (value + 100) * 100, rounded to two decimals, as a string. Otherwise it returns
 * the value unchanged.
 */
namespace KsztaltowanieCeny.UI.Converter
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using SelroTro.Ogolne;

    public class DefaultValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (CLOgolne.MarzaNarzut == MarzaNarzut.Marza)
            {
                // Example: 25 gives 25 / 125 * 100 = 20, returned as "20". This branch yields a
                // string, whatever type came in.
                return Math.Round((System.Convert.ToDouble(value) / (System.Convert.ToDouble(value) + 100)) * 100, 2).ToString();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
