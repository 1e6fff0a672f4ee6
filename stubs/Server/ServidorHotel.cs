// Stand-in for the hotel's REST back end: the routes that the app calls, with their checks, over a
// state in memory loaded at start from seed.json beside it. Each connection is one hotel's data.
using System.Text.Json;

namespace Servidor;

public class Habitacion
{
    public string NO_CUARTO { get; set; } = "";
    public string ESTADO { get; set; } = "";
    public string TIPO { get; set; } = "";
    public string? INFORMACION { get; set; }
    public DateTime? FECHA_BLOQUEOFIN { get; set; }
    public long FOLIO_RESERVA { get; set; }
    public int ITEM_RESERVACION { get; set; }
    public string HORA_INI { get; set; } = "00:00";
}

public class Huesped
{
    public string NOMBRE_HUESPED { get; set; } = "";
    public int ADULTOS { get; set; }
    public int ADULTOS_SIN_COSTO { get; set; }
    public int MENORES { get; set; }
    public int MENORES_SIN_COSTO { get; set; }
    public DateTime FECHA_LLEGADA { get; set; }
    public DateTime FECHA_SALIDA { get; set; }
}

public class Limpieza
{
    public string? RECAMARERA { get; set; }
    public string? NOTAS_HAB { get; set; }
    public string? HORA_INI { get; set; }
    public string? HORA_FIN { get; set; }
}

public class Conexion
{
    public string Nombre { get; set; } = "";
    public string CadenaConexion { get; set; } = "";
    public List<Habitacion> Habitaciones { get; set; } = new();
    /// <summary>Por NO_CUARTO.</summary>
    public Dictionary<string, Huesped> Huespedes { get; set; } = new();
    /// <summary>Por "FOLIO_RESERVA/ITEM_RESERVACION".</summary>
    public Dictionary<string, Huesped> Reservaciones { get; set; } = new();
    public List<string> Recamareras { get; set; } = new();
    /// <summary>Por "NO_CUARTO/yyyy-MM-dd".</summary>
    public Dictionary<string, Limpieza> Limpiezas { get; set; } = new();
    public List<JsonElement> Bitacora { get; set; } = new();
}

public class Credencial
{
    public string Usuario { get; set; } = "";
    public string Password { get; set; } = "";
}

public class Semilla
{
    public List<Credencial> Usuarios { get; set; } = new();
    public List<Conexion> Conexiones { get; set; } = new();
}

public record CambioHabitacion(string NO_CUARTO, string ESTADO);
public record CambioLimpieza(string? RECAMARERA, string? NOTAS_HAB, string? INSTRUCCION);
public record SolicitudCambioStatus(CambioHabitacion Habitacion, JsonElement Bitacora, CambioLimpieza Limpieza);

public static class ServidorHotel
{
    public static WebApplication Crear(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        // The app reads the field names as they are (NO_CUARTO, Token...).
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var semilla = JsonSerializer.Deserialize<Semilla>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")))!;
        builder.Services.AddSingleton(semilla);
        var app = builder.Build();
        var tokens = new HashSet<string>();

        // Every route but /Login needs a token that /Login issued and a seeded connection.
        app.Use(async (ctx, next) =>
        {
            if (ctx.Request.Path != "/Login")
            {
                var auth = ctx.Request.Headers.Authorization.ToString();
                if (!auth.StartsWith("Bearer ") || !tokens.Contains(auth["Bearer ".Length..]))
                {
                    ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    await ctx.Response.WriteAsync("Sesión no válida: inicia sesión de nuevo.");
                    return;
                }
                string nombre = ctx.Request.Headers["X-Connection-Name"].ToString();
                var hotel = semilla.Conexiones.FirstOrDefault(c => c.CadenaConexion == nombre);
                if (hotel == null)
                {
                    ctx.Response.StatusCode = StatusCodes.Status400BadRequest;
                    await ctx.Response.WriteAsync($"Conexión desconocida: '{nombre}'.");
                    return;
                }
                ctx.Items[nameof(Conexion)] = hotel;
            }
            await next(ctx);
        });

        app.MapPost("/Login", (Credencial c) =>
        {
            if (!semilla.Usuarios.Any(u => u.Usuario == c.Usuario && u.Password == c.Password))
                return Results.Text("Usuario o contraseña incorrectos.", statusCode: StatusCodes.Status401Unauthorized);
            var token = Guid.NewGuid().ToString("N");
            tokens.Add(token);
            return Results.Ok(new { Token = token, Conexiones = semilla.Conexiones.Select(h => new { h.Nombre, h.CadenaConexion }) });
        });

        app.MapGet("/Habitaciones/limpieza", (HttpContext ctx) => Hotel(ctx).Habitaciones);

        app.MapGet("/Recamareras", (HttpContext ctx) => Hotel(ctx).Recamareras.Select(n => new { NOMBRE_RECAMARERA = n }));

        app.MapGet("/FechaVirtual", () => DateTime.Today);

        app.MapGet("/LimpiezasSQL/{noCuarto}/{fecha}", (HttpContext ctx, string noCuarto, string fecha) =>
            Hotel(ctx).Limpiezas.TryGetValue($"{noCuarto}/{fecha}", out var l)
                ? Results.Ok(new { l.RECAMARERA, l.NOTAS_HAB, l.HORA_INI })
                : Results.NotFound());

        app.MapGet("/Huesped/{noCuarto}", (HttpContext ctx, string noCuarto) =>
            Buscar(Hotel(ctx).Huespedes, noCuarto));

        app.MapGet("/ReservacionDetalle/{folio}/{item}", (HttpContext ctx, string folio, string item) =>
            Buscar(Hotel(ctx).Reservaciones, $"{folio}/{item}"));

        app.MapPost("/Habitaciones/HabitacionCambioStatus", (HttpContext ctx, SolicitudCambioStatus s) =>
        {
            var hotel = Hotel(ctx);
            var cuarto = hotel.Habitaciones.FirstOrDefault(h => h.NO_CUARTO == s.Habitacion.NO_CUARTO);
            if (cuarto == null)
                return Results.Text($"No existe la habitación {s.Habitacion.NO_CUARTO}.", statusCode: StatusCodes.Status404NotFound);

            cuarto.ESTADO = s.Habitacion.ESTADO;
            hotel.Bitacora.Add(s.Bitacora);
            string ahora = DateTime.Now.ToString("HH:mm");
            // The day's cleaning is that of the business date, the one /FechaVirtual gives.
            string clave = $"{cuarto.NO_CUARTO}/{DateTime.Today:yyyy-MM-dd}";
            Limpieza DelDia() => hotel.Limpiezas.TryGetValue(clave, out var l) ? l : hotel.Limpiezas[clave] = new Limpieza();

            switch (s.Limpieza.INSTRUCCION)
            {
                case "INICIO LIMPIEZA":
                    cuarto.HORA_INI = ahora;
                    DelDia().HORA_INI = ahora;
                    break;
                case "LIMPIEZA":
                    var limpieza = DelDia();
                    limpieza.RECAMARERA = s.Limpieza.RECAMARERA;
                    limpieza.NOTAS_HAB = s.Limpieza.NOTAS_HAB;
                    limpieza.HORA_FIN = ahora;
                    cuarto.HORA_INI = "00:00";
                    break;
            }
            return Results.Ok();
        });

        return app;
    }

    static Conexion Hotel(HttpContext ctx) => (Conexion)ctx.Items[nameof(Conexion)]!;

    static IResult Buscar(Dictionary<string, Huesped> datos, string clave)
        => datos.TryGetValue(clave, out var huesped) ? Results.Ok(huesped) : Results.NotFound();
}
