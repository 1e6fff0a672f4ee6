/*
 * Holds seven strings, NOMBRE_USUARIO, DESCRIPCION_ACCION and REF1 to REF5, with no checks. Each
 * stays null until it is set.
 */
namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class Bitacora
    {
        public string NOMBRE_USUARIO { get; set; }
        public string DESCRIPCION_ACCION { get; set; }
        public string REF1 { get; set; }
        public string REF2 { get; set; }
        public string REF3 { get; set; }
        public string REF4 { get; set; }
        public string REF5 { get; set; }
    }
}
