/*
 * One entry of the Conexiones list in the Login reply, read by exact property name.
 */
namespace mauiEVNOVIAAmaLlaves
{
    public class cConexionDto
    {
        public string Nombre { get; set; }
        public string CadenaConexion { get; set; }
    }
}
