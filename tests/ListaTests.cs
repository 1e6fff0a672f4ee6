/*
 * Checks the room list page against the scenario's server data: what each row shows, how the
 * search bar filters, how both refresh paths reload, and how returning from a room's detail page
 * reselects that room. Each test gets its scenario through ProbarAsync and opens the list with
 * AbrirListaAsync. It also checks that a failed reload shows an error alert, hides the waiting
 * overlay and leaves the rows already loaded.
 */
using mauiEVNOVIAAmaLlaves;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using RoomingList.UIVelrobexMauiApp.Models;
using Xunit;
using static Pruebas.Escenario;

namespace Pruebas;

[Collection("App")]
public class ListaTests
{
    /// <summary>
    /// Only visible labels are kept, so a label hidden for a room's state drops out; that is why
    /// room 101 yields three texts where 105 yields two.
    /// </summary>
    static string[] Textos(View fila) => Todos<Label>(fila).Where(l => l.IsVisible).Select(l => l.Text).ToArray();

    [Fact]
    public Task LasFilasMuestranCadaHabitacionConSuEstado() => ProbarAsync(async e =>
    {
        var lista = await e.AbrirListaAsync();

        Assert.Equal(7, lista.TotalFiltrados);
        Assert.Equal(new[] { "105", "Ocupado SUCIO" }, Textos(Fila(lista, "105")));
        Assert.Equal(new[] { "106", "Reservado LIMPIO" }, Textos(Fila(lista, "106")));
        // Only a blocked room shows the end of its block.
        Assert.Equal(new[] { "101", "Bloqueado", "vie 15/ene/2027" }, Textos(Fila(lista, "101")));
        Assert.Equal("room48.png", ((FileImageSource)Todos<Image>(Fila(lista, "103")).Single().Source).File);
    });

    [Fact]
    public Task ElFiltroPorNumeroOEstadoCuentaLoQueMuestra() => ProbarAsync(async e =>
    {
        var lista = await e.AbrirListaAsync();
        var buscador = Todos<SearchBar>(lista).Single();

        // The assertion follows with no wait, so filtering is expected to apply as soon as Text
        // changes.
        buscador.Text = "105";
        Assert.Equal(new[] { "105" }, lista.HabitacionesLimpiezaFiltradas.Select(h => h.NO_CUARTO));

        // Lowercase "sucio" matches rooms shown as SUCIO, so status matching ignores case, and
        // TotalFiltrados follows the filtered list (three here).
        buscador.Text = "sucio";
        Assert.Equal(new[] { "103", "105", "107" }, lista.HabitacionesLimpiezaFiltradas.Select(h => h.NO_CUARTO));
        Assert.Equal(3, lista.TotalFiltrados);

        // A search with no match gives an empty list and a zero count rather than an error.
        buscador.Text = "999";
        Assert.Empty(lista.HabitacionesLimpiezaFiltradas);
        Assert.Equal(0, lista.TotalFiltrados);

        buscador.Text = "";
        Assert.Equal(7, lista.TotalFiltrados);
    });

    [Fact]
    public Task RefrescarTraeLosCambiosDelServidor() => ProbarAsync(async e =>
    {
        var lista = await e.AbrirListaAsync();
        string Estado(string noCuarto) => lista.HabitacionesLimpiezaFiltradas.First(h => h.NO_CUARTO == noCuarto).ESTADO;

        // The server's data is changed after the list has loaded, so "L" can only appear after a
        // reload.
        e.Centro.Habitaciones.First(h => h.NO_CUARTO == "103").ESTADO = "L";
        // The refresh button has no text, so it is found by its image file.
        Todos<Button>(lista).First(b => b.ImageSource is FileImageSource { File: "refresh64.png" }).SendClicked();
        await EsperarAsync(() => Estado("103") == "L", "botón de refrescar");

        e.Centro.Habitaciones.First(h => h.NO_CUARTO == "104").ESTADO = "S";
        // Setting IsRefreshing stands in for the pull gesture; a different room is changed so the
        // earlier button refresh cannot already satisfy this wait.
        Todos<RefreshView>(lista).Single().IsRefreshing = true;
        await EsperarAsync(() => Estado("104") == "S", "deslizar para refrescar");
    });

    [Fact]
    public Task TocarUnaFilaAbreSuDetalleYAlVolverLaReselecciona() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("104");
        Assert.Equal("104", detalle.HabitacionActual.NO_CUARTO);

        var lista = await VolverAsync();
        var coleccion = Todos<CollectionView>(lista).Single();
        // Reselection happens some time after returning, so it is awaited instead of asserted at
        // once.
        await EsperarAsync(() => coleccion.SelectedItem != null, "reselección");
        Assert.Equal("104", ((cHabitacionLimpieza)coleccion.SelectedItem).NO_CUARTO);
        // The selected item must be one of the filtered list's own items, not merely a room with
        // the same number.
        Assert.Contains(coleccion.SelectedItem, lista.HabitacionesLimpiezaFiltradas);
    });

    [Fact]
    public Task UnaCargaFallidaMuestraElErrorYQuitaLaEspera() => ProbarAsync(async e =>
    {
        var lista = await e.AbrirListaAsync();

        // With the server stopped, the next load has to fail.
        await e.Servidor.StopAsync();
        Todos<Button>(lista).First(b => b.ImageSource != null).SendClicked();

        // The alert must name the server's host and port, which is what Uri.Authority gives from
        // the scenario URL.
        await e.EsperarAlertaAsync($"({new Uri(e.Url).Authority})");
        Assert.False(Overlay(lista).IsVisible);
        // The seven rooms loaded earlier stay in place after the failed reload.
        Assert.Equal(7, lista.TotalFiltrados);
    });

    [Fact]
    public Task CambiarTemaEnLaListaAlternaElTema() => ProbarAsync(async e =>
    {
        var lista = await e.AbrirListaAsync();

        Boton(lista, "Cambiar tema").SendClicked();

        // One click is expected to give Dark, so the test relies on the light theme the app starts
        // with.
        Assert.Equal(AppTheme.Dark, Application.Current!.UserAppTheme);
    });
}
