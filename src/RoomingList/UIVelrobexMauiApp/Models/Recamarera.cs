/*
 * One item of /Recamareras, which wraps each name as NOMBRE_RECAMARERA.
 */
namespace RoomingList.UIVelrobexMauiApp.Models
{
    public class Recamarera
    {
        public string NOMBRE_RECAMARERA { get; set; }
    }
}
