using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace berdotnet
{
    /// <summary>
    /// A beolvasott TAJ szám hossza (TAJSzam.Length) alapján a hibaikon láthatósága
    /// (EgyszeruFoglKozosPopup): a TAJ szám 9 jegyű, más hossz hibás.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Visibility))]
    public class TAJLengthToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is int && (int)value != 9) ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>A hibaikon tooltipje a TAJ szám hossza alapján.</summary>
    [ValueConversion(typeof(int), typeof(string))]
    public class TAJLengthToStringHiba : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is int) || (int)value == 9) return "";
            return (int)value == 0 ? "Hiányzó TAJ szám!" : "A TAJ szám " + value + " jegyű, 9 jegyűnek kell lennie!";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Az egyszerűsített foglalkoztatás jellege (Efogl, a dolgozó alkalmazásánál korábban
    /// megadott egyszeru_jelleg) jelzése: ha van, zöld háttér és fekete pont.
    /// </summary>
    [ValueConversion(typeof(string), typeof(System.Windows.Media.Brush))]
    public class EfoglBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value as string) ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.LightGreen;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>A pont átmérője: van Efogl 8, nincs 0.</summary>
    [ValueConversion(typeof(string), typeof(double))]
    public class EfoglEllipseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value as string) ? 0.0 : 8.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
