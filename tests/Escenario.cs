using Android.Runtime;
using mauiEVNOVIAAmaLlaves;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using RoomingList.UIVelrobexMauiApp.Models;
using Servidor;
using Xunit;

namespace Pruebas;

/// <summary>Application.Current is process-wide: the tests that launch the app run one at a time.</summary>
[CollectionDefinition("App")]
public class ColeccionApp
{
}

/// <summary>
/// The back-end stand-in in-process on 127.0.0.1 with a free port, and the app launched through
/// MainApplication and the host stand-in, as the example does. The alerts are read from the console.
/// </summary>
public sealed class Escenario : IAsyncDisposable
{
    public const string Usuario = "ama";
    public const string Password = "llaves2026";

    public WebApplication Servidor { get; private set; } = null!;
    public Semilla Datos => Servidor.Services.GetRequiredService<Semilla>();
    public Conexion Centro => Datos.Conexiones[0];
    public string Url { get; private set; } = "";
    readonly StringWriter consola = new();
    readonly TextWriter salida;
    public string Alertas { get { lock (salida) return consola.ToString(); } }

    Escenario() => salida = TextWriter.Synchronized(consola);

    /// <summary>
    /// Runs the test on the app's main thread, as the user's input arrives on a device: the test's
    /// steps and the app's continuations never overlap.
    /// </summary>
    public static Task ProbarAsync(Func<Escenario, Task> prueba)
    {
        var actividad = new MainActivity();
        var fin = new TaskCompletionSource();
        actividad.RunOnUiThread(async () =>
        {
            try
            {
                await using var escenario = new Escenario();
                escenario.Servidor = ServidorHotel.Crear(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
                await escenario.Servidor.StartAsync();
                escenario.Url = escenario.Servidor.Urls.First();
                Console.SetOut(escenario.salida);

                new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
                actividad.OnCreate();
                await prueba(escenario);
                fin.SetResult();
            }
            catch (Exception ex)
            {
                fin.SetException(ex);
            }
        });
        return fin.Task;
    }

    public static Page Pagina => Application.Current!.Windows[0].Page!;

    public static IEnumerable<T> Todos<T>(Element raiz) => ((IVisualTreeElement)raiz).GetVisualTreeDescendants().OfType<T>();

    public static Button Boton(Element raiz, string texto) => Todos<Button>(raiz).First(b => b.Text == texto);

    /// <summary>Waits until the condition holds on two checks in a row.</summary>
    public static async Task EsperarAsync(Func<bool> condicion, string que)
    {
        var limite = DateTime.Now.AddSeconds(10);
        for (int seguidas = 0; seguidas < 2; seguidas = condicion() ? seguidas + 1 : 0)
        {
            if (DateTime.Now > limite)
                throw new TimeoutException(que);
            await Task.Delay(20);
        }
    }

    public Task EsperarAlertaAsync(string texto) => EsperarAsync(() => Alertas.Contains(texto), texto);

    /// <summary>Types the URL, the user and the password on LoginPage and taps Entrar.</summary>
    public void Entrar(string password = Password)
    {
        var entradas = Todos<Entry>(Pagina).ToList();
        entradas[0].Text = Url;
        entradas[1].Text = Usuario;
        entradas[2].Text = password;
        Boton(Pagina, "Entrar").SendClicked();
    }

    /// <summary>Signs in, checks the connection and waits for MainPage's rooms.</summary>
    public async Task<MainPage> AbrirListaAsync(int conexion = 0)
    {
        Entrar();
        await EsperarAsync(() => Pagina is NewPage1, "NewPage1");
        Todos<RadioButton>(Pagina).ElementAt(conexion).IsChecked = true;
        Boton(Pagina, "Aceptar").SendClicked();
        await EsperarAsync(() => Pagina is AppShell, "AppShell");
        var lista = (MainPage)Shell.Current.CurrentPage;
        await EsperarAsync(() => lista.TotalFiltrados > 0 && !Overlay(lista).IsVisible, "habitaciones");
        return lista;
    }

    public static Grid Overlay(Page pagina) => pagina.FindByName<Grid>("LoadingOverlay");

    /// <summary>A row as the list shows it: the page's template bound to the room.</summary>
    public static View Fila(MainPage lista, string noCuarto)
    {
        var fila = (View)Todos<CollectionView>(lista).First().ItemTemplate.CreateContent();
        fila.BindingContext = lista.HabitacionesLimpiezaFiltradas.First(h => h.NO_CUARTO == noCuarto);
        return fila;
    }

    /// <summary>Taps the room's row and waits until DetallePage has loaded.</summary>
    public async Task<DetallePage> AbrirDetalleAsync(string noCuarto, MainPage? lista = null)
    {
        lista ??= await AbrirListaAsync();
        var tap = (TapGestureRecognizer)Fila(lista, noCuarto).GestureRecognizers[0];
        tap.Command!.Execute(tap.CommandParameter);
        await EsperarAsync(() => Shell.Current.CurrentPage is DetallePage, "DetallePage");
        var detalle = (DetallePage)Shell.Current.CurrentPage;
        await EsperarAsync(() => detalle.Recamareras.Count > 0 && !Overlay(detalle).IsVisible, "detalle");
        return detalle;
    }

    /// <summary>Back to the list, which reloads.</summary>
    public static async Task<MainPage> VolverAsync()
    {
        await Shell.Current.GoToAsync("..");
        var lista = (MainPage)Shell.Current.CurrentPage;
        await EsperarAsync(() => !Overlay(lista).IsVisible, "recarga");
        return lista;
    }

    /// <summary>A label that the page shows with that text, in a row that is visible.</summary>
    public static bool Muestra(Page pagina, string texto)
        => Todos<Label>(pagina).Any(l => l.Text == texto && l.IsVisible && ((VisualElement)l.Parent).IsVisible);

    public async ValueTask DisposeAsync()
    {
        await Servidor.DisposeAsync();
    }
}
