using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace berdotnet
{
    /// <summary>
    /// A dolgozókijelölő (DolgozoKijelolPopup) sorikonja: a kilépett dolgozó (Kilepve_) sora
    /// figyelmeztető ikont kap, a többi sor ikon nélküli.
    /// </summary>
    public class IminnenNameConverter : IMultiValueConverter
    {
        private static readonly Uri KilepettIkon = new Uri("pack://application:,,,/berdotnet;component/Images/ListaWarning.png");

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length > 0 && values[0] is bool && (bool)values[0])
                return new BitmapImage(KilepettIkon);
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
