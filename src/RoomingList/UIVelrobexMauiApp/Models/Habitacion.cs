/*
 * Holds a room's data with a one-letter state code; setting the code raises change notifications
 * so bound views refresh both the code and its derived label.
 */
using System.ComponentModel;

namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class Habitacion : INotifyPropertyChanged
    {
        private string _estado;
        public event PropertyChangedEventHandler PropertyChanged;
        
        public string ESTADO
        {
            get => _estado;
            set
            {
                // The event fires for ESTADO and its EstadoTexto, and only on a real change, so
                // repeating the same code stays silent.
                if (_estado != value)
                {
                    _estado = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ESTADO)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EstadoTexto)));
                }
            }
        }
        
        /// <summary>
        /// These are plain auto-properties, so changing them raises no PropertyChanged and bound
        /// views won't see later edits.
        /// </summary>
        public string NO_CUARTO { get; set; }
        public string TIPO { get; set; }
        public string INFORMACION { get; set; }
        public DateTime? FECHA_BLOQUEOFIN { get; set; }
        /// <summary>
        /// Computed from ESTADO on each read, with no backing field. "L" yields LIBRE LIMPIO, while
        /// "l", null or any unlisted code yields DESCONOCIDO.
        /// </summary>
        public string EstadoTexto => ESTADO switch
        {
            "D" => "LIBRE SUCIO",
            "L" => "LIBRE LIMPIO",
            "O" => "OCUPADO LIMPIO",
            "S" => "OCUPADO SUCIO",
            "B" => "BLOQUEADO",
            "R" => "RESERVADO LIMPIO",
            "C" => "RESERVADO SUCIO",
            _ => "DESCONOCIDO"
        };
    }
}
