/*
 * Picks an image file name for a cHabitacionLimpieza row: the broom icon when the row has a start
 * time and a dirty state text, and the room icon otherwise.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using RoomingList.UIVelrobexMauiApp.Models;

namespace mauiEVNOVIAAmaLlaves
{
    public class HoraIniToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is cHabitacionLimpieza habitacion)
            {
                // Both tests must hold; "00:00" counts as no start time, and the "SUCIO" check
                // ignores case, so "Libre sucio" with HORA_INI "09:15" gives broom48.png.
                if (habitacion.HORA_INI != "00:00" && habitacion.EstadoTexto.Contains("SUCIO", StringComparison.OrdinalIgnoreCase))
                {
                    return "broom48.png";
                }
            }
            return "room48.png"; // Imagen por defecto si no está en proceso de limpieza
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
