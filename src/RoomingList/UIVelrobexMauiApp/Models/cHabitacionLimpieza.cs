/*
 * Models a room for a cleaning view with the same state code, label mapping and change
 * notification as Habitacion, plus a reservation folio, reservation item and start-time text.
 */
using System.ComponentModel;

namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class cHabitacionLimpieza : INotifyPropertyChanged
    {
        private string _estado;
        public event PropertyChangedEventHandler PropertyChanged;
        
        public string ESTADO
        {
            get => _estado;
            set
            {
                // Raises PropertyChanged for ESTADO and EstadoTexto only when the code actually
                // changes; assigning the same value, null included, notifies nothing.
                if (_estado != value)
                {
                    _estado = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ESTADO)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EstadoTexto)));
                }
            }
        }
        
        public string NO_CUARTO { get; set; }
        public string TIPO { get; set; }
        public string INFORMACION { get; set; }
        public DateTime? FECHA_BLOQUEOFIN { get; set; }
        /// <summary>
        /// These default to 0 when unset and, like the other auto-properties, raise no change
        /// event.
        /// </summary>
        public long FOLIO_RESERVA { get; set; }
        public int ITEM_RESERVACION { get; set; }
        /// <summary>
        /// Re-evaluated from ESTADO on every read, with exact, case-sensitive matching. "S" gives
        /// OCUPADO SUCIO, but any unlisted value, null included, gives DESCONOCIDO.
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
        /// <summary>
        /// Stored as a string with no format check, and its setter notifies nothing.
        /// </summary>
        public string HORA_INI { get; set; }
    }
}
