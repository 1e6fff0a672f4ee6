/*
 * Maps a state letter to a fill Color for bindings, using the same RGBA per letter as
 * EstadoToCircleDrawable, so keeping both palettes consistent means editing both. Any other
 * string, and any non-string value, gives Transparent.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace mauiEVNOVIAAmaLlaves
{
    public class EstadoToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                // Matching is exact and case-sensitive, so "b" or " B" fall to the Transparent
                // default rather than yellow.
                return estado switch
                {
                    "B" => Color.FromRgba(255, 255, 128, 255),  // Amarillo
                    "L" => Color.FromRgba(255, 255, 255, 255),  // Blanco
                    "D" => Color.FromRgba(169, 169, 169, 255),  // Gris
                    "O" => Color.FromRgba(20, 255, 255, 255),   // Blanco Ocupado
                    "S" => Color.FromRgba(0, 128, 128, 255),    // Turquesa
                    "R" => Color.FromRgba(128, 255, 128, 255),  // Verde pálido
                    "C" => Color.FromRgba(0, 192, 0, 255),      // Verde fuerte
                    _ => Colors.Transparent // Por si hay algún error
                };
            }
            return Colors.Transparent; // Evita nulos
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
