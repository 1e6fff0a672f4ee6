/*
 * A room's cleaning record: NO_CUARTO, a DateTime FECHA, and the HORA_INI and HORA_FIN times held
 * as text, like the server's "HH:mm" values.
 */
namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class Limpieza
    {
        public string NO_CUARTO { get; set; }
        public DateTime FECHA { get; set; }
        public string RECAMARERA { get; set; }
        public string HORA_INI { get; set; }
        public string HORA_FIN { get; set; }
        public string NOTAS_HAB { get; set; }
        public string INSTRUCCION { get; set; }
    }
}
