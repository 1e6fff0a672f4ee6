using Microsoft.Maui.Controls;
using System;
using System.Globalization;

namespace mauiEVNOVIAAmaLlaves
{
    public class OpcionSeleccionadaConverter : IValueConverter
    {
        /// <summary>
        /// True where the bound option is the one given as parameter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
