/*
 * Matches the three fields that /LimpiezasSQL returns for a room.
 */
namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class LimpiezaSQL
    {
        public string RECAMARERA { get; set; }
        public string NOTAS_HAB { get; set; }
        public string HORA_INI { get; set; }
    }
}
