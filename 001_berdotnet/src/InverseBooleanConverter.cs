/*
 * Negates a boolean for WPF bindings in both directions, with a shared Instance so bindings can
 * reuse one converter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// Logikai érték megfordítása kötéshez.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public static readonly InverseBooleanConverter Instance = new InverseBooleanConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a boolean, including null, counts as false, so it converts to
            // true.
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }
}
