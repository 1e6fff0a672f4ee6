using mauiEVNOVIAAmaLlaves;
using Microsoft.Maui.Controls;
using Xunit;
using static Pruebas.Escenario;

namespace Pruebas;

[Collection("App")]
public class DetalleTests
{
    /// <summary>
    /// Built from DateTime.Today in the same yyyy-MM-dd form as the server's Limpiezas keys, so
    /// $"105/{Hoy}" finds a record that a change made today.
    /// </summary>
    static string Hoy => DateTime.Today.ToString("yyyy-MM-dd");

    [Fact]
    public Task OcupadaYReservadaMuestranSuHuesped() => ProbarAsync(async e =>
    {
        var ocupada = await e.AbrirDetalleAsync("105");
        // The guest is polled for, not asserted at once, because AbrirDetalleAsync waits only for
        // Recamareras and the overlay.
        await EsperarAsync(() => Muestra(ocupada, "Carlos Pérez"), "huésped");
        // Adults and minors add the paid and the free ones.
        Assert.All(new[] { "Ocupado SUCIO", "SUITE", "sáb 12/dic/2026", "lun 14/dic/2026", "2", "0" },
            texto => Assert.True(Muestra(ocupada, texto), texto));

        // Passing the list that VolverAsync returns makes AbrirDetalleAsync reuse it instead of
        // signing in again.
        var reservada = await e.AbrirDetalleAsync("107", await VolverAsync());
        await EsperarAsync(() => Muestra(reservada, "Jorge Ramírez"), "reservación");
        Assert.True(Muestra(reservada, "4"));
        Assert.True(Muestra(reservada, "vie 18/dic/2026"));
    });

    [Fact]
    public Task BloqueadaMuestraSuInformacionYLibreNingunHuesped() => ProbarAsync(async e =>
    {
        var bloqueada = await e.AbrirDetalleAsync("101");
        Assert.True(Muestra(bloqueada, "Mantenimiento del aire acondicionado"));
        Assert.True(Muestra(bloqueada, "vie 15/ene/2027"));
        // A blocked room shows its INFORMACION and its end date, and no guest label at all.
        Assert.False(Muestra(bloqueada, "Huésped:"));

        // A room with no cleaning record today shows none, and no alert.
        var libre = await e.AbrirDetalleAsync("103", await VolverAsync());
        Assert.False(Muestra(libre, "Mantenimiento del aire acondicionado"));
        Assert.Null(libre.RecamareraSeleccionada);
        // Alertas accumulates everything the console received since the start, so this covers
        // every alert of the test.
        Assert.DoesNotContain("Error", e.Alertas);
    });

    [Fact]
    public Task LimpiarPasaASuLimpiaConRecamareraYNotas() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("105");
        // Picker and Editor are each expected exactly once on the page. "Rosa" must be one of the
        // seeded Recamareras.
        Todos<Picker>(detalle).Single().SelectedItem = "Rosa";
        Todos<Editor>(detalle).Single().Text = "Cambio de toallas";

        Boton(detalle, "Limpiar").SendClicked();
        await e.EsperarAlertaAsync("Éxito: Se actualizó el estado a OCUPADO LIMPIO.");

        Assert.True(Muestra(detalle, "Ocupado LIMPIO"));
        // The page shows words while the server keeps the one-letter ESTADO code.
        Assert.Equal("O", e.Centro.Habitaciones.First(h => h.NO_CUARTO == "105").ESTADO);
        var limpieza = e.Centro.Limpiezas[$"105/{Hoy}"];
        Assert.Equal(("Rosa", "Cambio de toallas"), (limpieza.RECAMARERA, limpieza.NOTAS_HAB));
        // HORA_FIN is set only by the server's "LIMPIEZA" branch, so its presence proves that
        // instruction was sent.
        Assert.NotNull(limpieza.HORA_FIN);
    });

    [Fact]
    public Task LimpiarSinRecamareraOConNotasLargasNoEnviaNada() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("103");

        Boton(detalle, "Limpiar").SendClicked();
        await e.EsperarAlertaAsync("Error: Por favor, selecciona una recamarera antes de limpiar.");

        Todos<Picker>(detalle).Single().SelectedIndex = 0;
        // 151 characters is one over the limit that the warning names. The check below shows the
        // page trimming the notes back to 150 instead of sending them.
        Todos<Editor>(detalle).Single().Text = new string('x', 151);
        Boton(detalle, "Limpiar").SendClicked();
        await e.EsperarAlertaAsync("Aviso: Las notas no pueden exceder los 150 caracteres.");

        Assert.Equal(150, detalle.NotasLimpieza.Length);
        Assert.Equal("D", detalle.HabitacionActual.ESTADO);
        Assert.Equal("D", e.Centro.Habitaciones.First(h => h.NO_CUARTO == "103").ESTADO);
        // The server appends to Bitacora on every change it accepts, so an empty log proves that
        // neither tap reached it.
        Assert.Empty(e.Centro.Bitacora);
    });

    [Fact]
    public Task RegistrarInicioLimpiezaGuardaLaHoraYLaListaMuestraLaEscoba() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("103");
        var boton = Boton(detalle, "Registrar inicio limpieza");
        var desactivado = false;
        // Records whether IsEnabled was ever false, because at the end it is already true again.
        boton.PropertyChanged += (_, a) => desactivado |= a.PropertyName == nameof(Button.IsEnabled) && !boton.IsEnabled;

        boton.SendClicked();
        await e.EsperarAlertaAsync("Éxito: Se registró el inicio de limpieza.");

        var hora = e.Centro.Habitaciones.First(h => h.NO_CUARTO == "103").HORA_INI;
        Assert.Equal(hora, e.Centro.Limpiezas[$"103/{Hoy}"].HORA_INI);
        // "00:00" is the server's default and the value its LIMPIEZA branch resets to, so any
        // other value proves the start was recorded.
        Assert.NotEqual("00:00", hora);
        await EsperarAsync(() => Muestra(detalle, hora), "hora de inicio");
        // Its own button is off while the request runs, and on again after.
        Assert.True(desactivado && boton.IsEnabled);

        var lista = await VolverAsync();
        // Fila builds the row from the list's own template after the reload, so this checks the
        // row as the list now shows it.
        Assert.Equal("broom48.png", ((FileImageSource)Todos<Image>(Fila(lista, "103")).Single().Source).File);
    });

    [Fact]
    public Task EnsuciarPasaLaLimpiaASucia() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("106");

        Boton(detalle, "Ensuciar").SendClicked();
        await e.EsperarAlertaAsync("Éxito: Se actualizó el estado a RESERVADO SUCIO.");

        Assert.Equal("C", e.Centro.Habitaciones.First(h => h.NO_CUARTO == "106").ESTADO);
        // Single shows that one change writes exactly one log entry.
        Assert.Contains("LIMPIO RESERVADO A SUCIO RESERVADO", e.Centro.Bitacora.Single().ToString());
    });

    [Fact]
    public Task DesbloquearPasaLaBloqueadaALibreSucia() => ProbarAsync(async e =>
    {
        var detalle = await e.AbrirDetalleAsync("101");

        Boton(detalle, "Desbloquear").SendClicked();
        await e.EsperarAlertaAsync("Éxito: Se actualizó el estado a LIBRE SUCIO.");

        Assert.Equal("D", e.Centro.Habitaciones.First(h => h.NO_CUARTO == "101").ESTADO);
    });

    [Fact]
    public Task UnCambioQueElServidorRechazaMuestraSuMensajeYDejaElEstado() => ProbarAsync(async e =>
    {
        var limpia = await e.AbrirDetalleAsync("102");
        // Removing the room from the server after the page has loaded makes the server answer 404
        // with its own text, while the page still holds the room.
        e.Centro.Habitaciones.RemoveAll(h => h.NO_CUARTO == "102");

        Boton(limpia, "Ensuciar").SendClicked();

        await e.EsperarAlertaAsync("Error: No se pudo actualizar: No existe la habitación 102.");
        // Each refused change leaves the room in the state that the server still holds.
        Assert.True(Muestra(limpia, "Libre LIMPIO"));

        var sucia = await e.AbrirDetalleAsync("105", await VolverAsync());
        e.Centro.Habitaciones.RemoveAll(h => h.NO_CUARTO == "105");
        Todos<Picker>(sucia).Single().SelectedIndex = 0;
        Boton(sucia, "Limpiar").SendClicked();
        await e.EsperarAlertaAsync("Error: No se pudo actualizar: No existe la habitación 105.");
        Assert.True(Muestra(sucia, "Ocupado SUCIO"));

        var bloqueada = await e.AbrirDetalleAsync("101", await VolverAsync());
        e.Centro.Habitaciones.RemoveAll(h => h.NO_CUARTO == "101");
        Boton(bloqueada, "Desbloquear").SendClicked();
        await e.EsperarAlertaAsync("Error: No se pudo actualizar: No existe la habitación 101.");
        Assert.True(Muestra(bloqueada, "Bloqueado"));
    });
}
