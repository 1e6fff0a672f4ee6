/*
 * Turns a state letter into its Spanish label. "L"/"D" are free, "O"/"S" occupied and "R"/"C"
 * reserved, each either clean or dirty, and "B" is blocked.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace mauiEVNOVIAAmaLlaves
{
    public class EstadoToTextoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                // Matching is exact and case-sensitive; a lowercase or padded letter gets
                // "Desconocido", the same text as a null or non-string value.
                return estado switch
                {
                    "B" => "Bloqueado",
                    "L" => "Libre LIMPIO",
                    "D" => "Libre SUCIO",
                    "O" => "Ocupado LIMPIO",
                    "S" => "Ocupado SUCIO",
                    "R" => "Reservado LIMPIO",
                    "C" => "Reservado SUCIO",
                    _ => "Desconocido" // Evita valores inesperados
                };
            }
            return "Desconocido"; // Manejo seguro
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
