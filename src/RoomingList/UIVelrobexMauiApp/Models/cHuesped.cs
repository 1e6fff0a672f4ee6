/*
 * Holds the seven guest fields that /Huesped/{noCuarto} returns: four int counts and two DateTime
 * stay dates.
 */
namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class cHuesped
    {
        public string NOMBRE_HUESPED { get; set; }
        public int ADULTOS { get; set; }
        public int ADULTOS_SIN_COSTO { get; set; }
        public int MENORES { get; set; }
        public int MENORES_SIN_COSTO { get; set; }
        public DateTime FECHA_LLEGADA { get; set; }
        public DateTime FECHA_SALIDA { get; set; }
    }
}
