using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace mauiEVNOVIAAmaLlaves
{
    /// <summary>
    /// Only S gets white text, for contrast on the darker turquoise; every other case, unknown or
    /// null included, is black.
    /// </summary>
    public class EstadoToTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                return estado switch
                {
                    "B" => Colors.Black,  // Amarillo Bloqueado
                    "L" => Colors.Black,  // Blanco Libre Limpio
                    "D" => Colors.Black,  // Gris Libre Sucio
                    "O" => Colors.Black,  // Blanco en Ocupado
                    "S" => Colors.White,  // Turquesa Ocupado Sucio
                    "R" => Colors.Black,  // Verde en Reservado
                    "C" => Colors.Black,    // Verde fuerte
                    _ => Colors.Black // Por si hay algún error
                };
            }
            return Colors.Black; // Evita nulos
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
