using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace mauiEVNOVIAAmaLlaves
{
    // Convertidor para visibilidad (estado B = visible)
    public class EstadoToVisibleConverter : IValueConverter
    {
        /// <summary>
        /// Only B is true; null or non-string values give false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
                return estado == "B"; // True si está bloqueado, para mostrar el texto

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
