using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace berdotnet
{
    /// <summary>
    /// A szerkesztési módhoz (InEditMode) kötött mezők MultiBinding konverterei (wind_hozzat):
    /// eConverter = engedélyezett, neConverter = csak olvasható, bgConverter = háttérszín.
    /// Szerkesztés módban van a rekord, ha minden kötött érték true.
    /// </summary>
    public class SzerkesztesEngedelyezettConverter : IMultiValueConverter
    {
        internal static bool Szerkesztes(object[] values)
        {
            return values != null && values.Length > 0 && values.All(v => v is bool && (bool)v);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return Szerkesztes(values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class SzerkesztesCsakOlvashatoConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return !SzerkesztesEngedelyezettConverter.Szerkesztes(values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>Szerkesztés módban fehér, különben szürke háttér.</summary>
    public class SzerkesztesHatterConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return SzerkesztesEngedelyezettConverter.Szerkesztes(values) ? Brushes.White : Brushes.WhiteSmoke;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
