/*
 * Returns true for the state letters "S", "D" and "C", which the text converter labels as dirty,
 * and false for other letters, null or non-string values.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace mauiEVNOVIAAmaLlaves
{
    public class HoraInicioToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string estado)
            {
                return estado == "S" || estado == "D" || estado == "C"; // 🔹 Mostrar si está SUCIO
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
