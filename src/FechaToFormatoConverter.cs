/*
 * Formats a DateTime, or a string that parses as one, into abbreviated weekday, day, abbreviated
 * month and year in Mexican Spanish.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace mauiEVNOVIAAmaLlaves
{
    public class FechaToFormatoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime fecha)
            {
                // The es-MX culture is fixed here, so weekday and month names come out in Spanish
                // whatever the device culture; the culture argument is ignored.
                return fecha.ToString("ddd dd/MMM/yyyy", new CultureInfo("es-MX")); // Formato deseado
            }
            else if (value is string fechaString && DateTime.TryParse(fechaString, out DateTime parsedFecha))
            {
                return parsedFecha.ToString("ddd dd/MMM/yyyy", new CultureInfo("es-MX"));
            }
            // Null, other types and strings that TryParse rejects under the current culture come
            // back unchanged.
            return value; // Si no se puede convertir, devuelve el valor original
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
