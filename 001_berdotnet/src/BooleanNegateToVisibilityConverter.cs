/*
 * Turns a bool into the opposite visibility for one-way bindings: false shows the element, while
 * true, null or any non-bool value collapses it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace berdotnet
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanNegateToVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool test = false;

            if (value is bool)
            {
                test = !(bool)value;
            }
            else if (value is bool?)
            {
                bool? nullable = (bool?)value;
                test = nullable.HasValue ? nullable.Value : false;
            }

            return test ? Visibility.Visible : Visibility.Collapsed;
        }
        /// <summary>
        /// Only the bool-to-Visibility direction exists; binding back throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
