using System;
using System.Globalization;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// DatePicker.SelectedDate kötése dátum mezőhöz (LetiltasRogzitPopup): DateTime marad,
    /// szöveges dátumot a kultúra szerint értelmez; üres vagy hibás szöveg null.
    /// </summary>
    [ValueConversion(typeof(DateTime?), typeof(DateTime?))]
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime) return value;
            DateTime datum;
            if (value is string && DateTime.TryParse((string)value, culture, DateTimeStyles.None, out datum)) return datum;
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime && targetType == typeof(string)) return ((DateTime)value).ToString("yyyy.MM.dd.");
            return value;
        }
    }
}
