/*
 * Maps a state letter to a bool for bindings: true for "O", "S", "C" and "R", which the text
 * converter labels as the occupied and reserved states.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace mauiEVNOVIAAmaLlaves
{
    public class EstadoOcupadoReservadoToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                return estado == "O" || estado == "S" || estado == "C" || estado == "R";
            }
            // Null or non-string values also give false.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
