namespace RoomingList.UIVelrobexMauiApp.Models
{
    /// <summary>
    /// One POST carries the room, its log entry and its cleaning record together.
    /// </summary>
    public class SolicitudCambioStatus<THabitacion, TBitacora, TLimpieza>
    {
        public SolicitudCambioStatus(THabitacion habitacion, TBitacora bitacora, TLimpieza limpieza)
        {
            Habitacion = habitacion;
            Bitacora = bitacora;
            Limpieza = limpieza;
        }

        public THabitacion Habitacion { get; set; }
        public TBitacora Bitacora { get; set; }
        public TLimpieza Limpieza { get; set; }
    }
}
