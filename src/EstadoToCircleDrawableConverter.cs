/*
 * Wraps each bound state string in a new EstadoToCircleDrawable, which stores the letter and picks
 * its fill color only when drawn.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace mauiEVNOVIAAmaLlaves
{
    public class EstadoToCircleDrawableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                return new EstadoToCircleDrawable(estado);
            }
            return null; // Evita fallos si el valor no es válido
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack always throws, so this converter only works in source-to-target
            // bindings.
            throw new NotImplementedException();
        }
    }
}
