/*
 * Checks the sign-in flow: a valid login leads to NewPage1 with one radio button per hotel
 * connection and stores the URL, user and a token in Preferences. A wrong password keeps
 * LoginPage, shows the server's message and stores no token. On NewPage1, pressing Aceptar without
 * a choice raises an error, and choosing a connection stores it and loads that hotel's rooms.
 */
using mauiEVNOVIAAmaLlaves;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using Xunit;
using static Pruebas.Escenario;

namespace Pruebas;

[Collection("App")]
public class SesionTests
{
    [Fact]
    public Task EntrarAbreLasConexionesYGuardaLaSesion() => ProbarAsync(async e =>
    {
        e.Entrar();
        await EsperarAsync(() => Pagina is NewPage1, "NewPage1");

        Assert.Equal(new[] { "Hotel Centro", "Hotel Playa" }, Todos<RadioButton>(Pagina).Select(r => r.Content));
        Assert.Equal(e.Url, Preferences.Get("URLEndPoint", ""));
        Assert.Equal(Usuario, Preferences.Get("UsuarioEVNOVIA", ""));
        // Only a non-empty token is required, since its value comes from the server.
        Assert.NotEqual("", Preferences.Get("AuthToken", ""));
    });

    [Fact]
    public Task ContrasenaErroneaMuestraElMensajeDelServidor() => ProbarAsync(async e =>
    {
        // Passing "otra" as the password makes the login fail.
        e.Entrar("otra");
        await e.EsperarAlertaAsync("Error: Usuario o contraseña incorrectos.");

        Assert.IsType<LoginPage>(Pagina);
        Assert.Equal("", Preferences.Get("AuthToken", ""));
    });

    [Fact]
    public Task AceptarSinElegirConexionLoPide() => ProbarAsync(async e =>
    {
        e.Entrar();
        await EsperarAsync(() => Pagina is NewPage1, "NewPage1");

        // No radio button has been chosen yet, so Aceptar must refuse.
        Boton(Pagina, "Aceptar").SendClicked();
        await e.EsperarAlertaAsync("Error: Debes seleccionar una opción");

        Assert.IsType<NewPage1>(Pagina);
    });

    [Fact]
    public Task ElegirConexionAbreLasHabitacionesDeEseHotel() => ProbarAsync(async e =>
    {
        // Index 1 picks the second connection, Hotel Playa, which is stored without the space and
        // lists rooms 201 to 203.
        var lista = await e.AbrirListaAsync(conexion: 1);

        Assert.Equal("HotelPlaya", Preferences.Get("ConexionSeleccionada", ""));
        Assert.Equal(new[] { "201", "202", "203" }, lista.HabitacionesLimpiezaFiltradas.Select(h => h.NO_CUARTO));
    });
}
