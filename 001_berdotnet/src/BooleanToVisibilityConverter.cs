using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Data;
using System.Globalization;

namespace berdotnet
{
    /// <summary>
    /// Defines the class inside berdotnet, so it sits alongside
    /// System.Windows.Controls.BooleanToVisibilityConverter and must not be confused with it.
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Boolean visibility = false;
            // A boxed Nullable<bool> with a value arrives as a bool, and null matches neither
            // branch. So null and non-bool values fall back to false and give Collapsed.
            if (value is Boolean)
            {
                visibility = (Boolean)value;
            }
            else if (value is Boolean?)
            {
                Boolean? tmp = (Boolean?)value;
                visibility = tmp.HasValue ? tmp.Value : false;
            }

            // False gives Collapsed rather than Hidden, so the element takes no layout space.
            return visibility ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. A TwoWay binding to this converter throws when the target value
            // changes.
            throw new NotImplementedException();
        }
    }
}
