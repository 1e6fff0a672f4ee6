/*
 * Loads a hotel's room cleaning list from a REST endpoint and shows it as a live-filtered list,
 * with value converters that turn room states and times into text, colours and images. The base
 * URL and connection name are read from Preferences. Each load sends a GET with an
 * X-Connection-Name header and an optional bearer token, then refills HabitacionesLimpieza and
 * rebuilds HabitacionesLimpiezaFiltradas from FiltroTexto. Picking a room pushes DetallePage. On
 * return, OnAppearing reloads the list and reselects the same room number.
 * NullableDateTimeConverter lets the room record accept loosely formatted date strings, turning
 * those it cannot read into null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Input;
using RoomingList.UIVelrobexMauiApp.Models;

namespace mauiEVNOVIAAmaLlaves
{
    public partial class MainPage : ContentPage, INotifyPropertyChanged
    {

        /// <summary>
        /// Stays null until the user types. The filter treats null as an empty string, which
        /// matches every room.
        /// </summary>
        private string filtroTexto;

        /// <summary>
        /// Each real change reruns the filter straight away, so the list narrows as the user types.
        /// Setting the same text again does nothing.
        /// </summary>
        public string FiltroTexto
        {
            get => filtroTexto;
            set
            {
                if (filtroTexto != value)
                {
                    filtroTexto = value;
                    OnPropertyChanged();
                    AplicarFiltroHabitacionesLimpieza();
                }
            }
        }

        private int totalFiltrados;
        /// <summary>
        /// Written only by AplicarFiltroHabitacionesLimpieza, as the size of the filtered
        /// collection after each rebuild.
        /// </summary>
        public int TotalFiltrados
        {
            get => totalFiltrados;
            set
            {
                if (totalFiltrados != value)
                {
                    totalFiltrados = value;
                    OnPropertyChanged();
                }
            }
        }

        public ICommand SeleccionarCommand { get; }
        private bool isDark = false;
        /// <summary>
        /// Kept so OnAppearing can reselect the room after a reload. The reload replaces every
        /// object, so the match is made by NO_CUARTO, not by reference.
        /// </summary>
        private cHabitacionLimpieza? _ultimaSeleccionada;

        /// <summary>
        /// Holds the full server result. The filter reads this list and never changes it.
        /// </summary>
        public ObservableCollection<cHabitacionLimpieza> HabitacionesLimpieza { get; set; } = new();
        /// <summary>
        /// Rebuilt in place by each filter pass rather than replaced, so bindings to this instance
        /// stay valid.
        /// </summary>
        public ObservableCollection<cHabitacionLimpieza> HabitacionesLimpiezaFiltradas { get; set; } = new();

        /// <summary>
        /// Both values are read once, when the page is built, so a later change to these
        /// preferences is seen only by a new page. The fallbacks are "ClientePrueba" and an empty
        /// URL.
        /// </summary>
        private string lconnectionName = Preferences.Get("ConexionSeleccionada", "ClientePrueba");
        private string lURL = Preferences.Get("URLEndPoint", "");

        public ICommand AplicarFiltroCommand { get; }

        public MainPage()
        {
            TotalFiltrados = 0;
            InitializeComponent();
            HabitacionesLimpieza = new ObservableCollection<cHabitacionLimpieza>();
            HabitacionesLimpiezaFiltradas = new ObservableCollection<cHabitacionLimpieza>();
            AplicarFiltroCommand = new Command(AplicarFiltroHabitacionesLimpieza);
            SeleccionarCommand = new Command<cHabitacionLimpieza>(OnSeleccionar);

            // Lets the XAML bind directly to this page's own properties and commands.
            BindingContext = this;
            // The page always starts in the light theme because isDark starts false.
            Microsoft.Maui.Controls.Application.Current.UserAppTheme = isDark ? AppTheme.Dark : AppTheme.Light;
            // Starts the first load without waiting for it, so the constructor returns while the
            // request is still running.
            IniciarAsync();
        }

        /// <summary>
        /// Errors from the load are caught inside CargarHabitacionesLimpiezaAsync, so nothing
        /// escapes this async void method.
        /// </summary>
        private async void IniciarAsync()
        {
            await CargarHabitacionesLimpiezaAsync(lconnectionName);
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the room is remembered for OnAppearing, and
        /// DetallePage receives the room together with this page's connection name and URL.
        /// </summary>
        private async void OnSeleccionar(cHabitacionLimpieza habitacion)
        {

            if (habitacion == null) return;

            _ultimaSeleccionada = habitacion;

            await Navigation.PushAsync(new DetallePage(habitacion,lconnectionName,lURL));

        }

        /// <summary>
        /// Reloads the whole list every time the page is shown. On the first display this runs
        /// alongside the load the constructor started.
        /// </summary>
        protected override async void OnAppearing()
        {

            base.OnAppearing();

            await CargarHabitacionesLimpiezaAsync(lconnectionName);

            // Restaurar selección
            if (_ultimaSeleccionada != null)
            {
                // Searches the filtered list, so a room that the current filter hides is not
                // reselected and not scrolled to.
                var encontrado = HabitacionesLimpiezaFiltradas.FirstOrDefault(h => h.NO_CUARTO == _ultimaSeleccionada.NO_CUARTO);

                if (encontrado != null)
                {
                    HabitacionesView.SelectedItem = encontrado;
                    HabitacionesView.ScrollTo(encontrado, position: ScrollToPosition.Center);
                }
            }
        }

        public bool IsRefreshing { get; set; }
        /// <summary>
        /// The getter builds a new Command each time it is read.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () =>
        {
            IsRefreshing = true;
            OnPropertyChanged(nameof(IsRefreshing));
            IniciarAsync();
            IsRefreshing = false;
            OnPropertyChanged(nameof(IsRefreshing));
        });


        /// <summary>
        /// Flow: show the overlay, build a new HttpClient with the connection and token headers,
        /// GET lURL + "/Habitaciones/limpieza", parse the JSON, refill both lists and hide the
        /// overlay. Any exception goes to the catch, which hides the overlay and shows the message.
        /// </summary>
        private async Task CargarHabitacionesLimpiezaAsync(string connectionName = "ClientePrueba")
        {
            try
            {
                LoadingOverlay.IsVisible = true;

                using var client = new HttpClient();

                client.DefaultRequestHeaders.Add("X-Connection-Name", connectionName);

                // ? Agregar token
                var token = Preferences.Get("AuthToken", "");
                // When no token is stored, the request goes out without an Authorization header.
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                }

                client.DefaultRequestHeaders.Remove("X-Connection-Name");

                client.DefaultRequestHeaders.Add("X-Connection-Name", connectionName);

                // An empty lURL leaves the relative address "/Habitaciones/limpieza". A client
                // with no base address rejects that, so the result is the error alert.
                string URL = lURL + "/Habitaciones/limpieza";

                // ? Agregar token
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                }

                var response = await client.GetAsync(URL);
                // A status code outside 2xx throws here. HabitacionesLimpieza has not been cleared
                // yet at this point, so the old list stays on screen.
                response.EnsureSuccessStatusCode();

                var json = await response.Content.ReadAsStringAsync();

                // Case-insensitive matching lets a JSON key such as "no_cuarto" fill NO_CUARTO. A
                // parse error throws before the list is cleared.
                var lista = System.Text.Json.JsonSerializer.Deserialize<List<cHabitacionLimpieza>>(
                    json,
                    new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true
                    });

                HabitacionesLimpieza.Clear();

                // A JSON body of null gives a null list, which leaves both collections empty.
                if (lista != null)
                {
                    foreach (var item in lista)
                        HabitacionesLimpieza.Add(item);
                }

                // Rebuilds the visible list from the new data using the current filter text.
                AplicarFiltroHabitacionesLimpieza();

                LoadingOverlay.IsVisible = false;
            }
            catch (Exception ex)
            {
                LoadingOverlay.IsVisible = false;

                // The alert is shown on the application's main page, which need not be this page.
                await Microsoft.Maui.Controls.Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Lowercases the filter text and keeps rooms whose NO_CUARTO or EstadoTexto contains it.
        /// For example, "limp" keeps "Por limpiar" and "En limpieza", and "10" keeps rooms "101"
        /// and "210". The filtered collection is cleared and refilled, and the count is updated.
        /// </summary>
        private void AplicarFiltroHabitacionesLimpieza()
        {
            var texto = FiltroTexto?.ToLower() ?? "";

            var lista = HabitacionesLimpieza
                .Where(h =>
                    (h.NO_CUARTO.ToLower().Contains(texto) ||
                     h.EstadoTexto.ToLower().Contains(texto))
                )
                .ToList();

            HabitacionesLimpiezaFiltradas.Clear();

            foreach (var item in lista)
                HabitacionesLimpiezaFiltradas.Add(item);

            TotalFiltrados = HabitacionesLimpiezaFiltradas.Count;
        }

        /// <summary>
        /// Flips the theme for the whole application, not just this page.
        /// </summary>
        private void OnThemeToggleClicked(object? sender, EventArgs e)
        {
            isDark = !isDark;
            Microsoft.Maui.Controls.Application.Current.UserAppTheme = isDark ? AppTheme.Dark : AppTheme.Light;
        }

        private void OnRefreshClicked(object? sender, EventArgs e)
        {
            IniciarAsync();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}

namespace mauiEVNOVIAAmaLlaves.FileMaker
{
    /// <summary>
    /// A room record as sent by the server. The state code is a nullable decimal, most times use
    /// the tolerant date converter, and comments and initials stay as strings.
    /// </summary>
    public class cHabitacionLimpieza
    {
        public string NO_CUARTO { get; set; } = string.Empty;
        public decimal? ESTADO_CUARTO { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? FECHA_ENTRADA { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? FECHA_SALIDA { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? HORA_INI { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? HORA_FIN { get; set; }

        public string? COMENTARIO { get; set; }
        public string? LT_COMENTARIO { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_HORA_INI { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_HORA_FIN { get; set; }

        public string? INICIALES { get; set; }
        public string? LT_INICIALES { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_FECHA_ENTRADA { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_FECHA_SALIDA { get; set; }

        public string? LT_MINUTOS { get; set; }
        public string? LT_CONTROL { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_MONITOR_INI { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_MONITOR_FIN { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_VALIDACION_INI { get; set; }

        [JsonConverter(typeof(NullableDateTimeConverter))]
        public DateTime? LT_VALIDACION_FIN { get; set; }

        public string? LT_VALIDACION_COMENTARIO { get; set; }

        public decimal? LT_VALIDACION_ESTADOH { get; set; }

        public string? LT_VALIDACION_ESTADOH_COMENTARIO { get; set; }

        public string? LT_RUNTIMEOJ { get; set; }

        public string? LT_RUNTIMEOJCH { get; set; }

        /// <summary>
        /// The decimal state is matched against whole-number constants. For example, 6 gives "En
        /// limpieza", while null or 7 give "Desconocido".
        /// </summary>
        public string EstadoTexto => ESTADO_CUARTO switch
        {
            1 => "Por limpiar",
            6 => "En limpieza",
            2 => "Por inspección",
            3 => "Por entregar",
            4 => "Ocupada",
            0 => "Libre",
            5 => "Checkout",
            _ => "Desconocido"
        };

    }

    public class NullableDateTimeConverter : JsonConverter<DateTime?> // Clase que permite mapear JSON a DateTime? desde FileMaker
    {
        /// <summary>
        /// Returns null instead of throwing for any string it cannot read, so one bad field does
        /// not fail the whole list.
        /// </summary>
        public override DateTime? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // GetString returns a string only for string tokens, so a JSON number or boolean in a
            // date field throws here.
            var raw = reader.GetString();

            // { 1 } Manejo de valores nulos o vacíos
            if (string.IsNullOrWhiteSpace(raw) ||
                raw.Trim() == "?" ||
                raw.Trim() == "??" ||
                raw.Equals("null", StringComparison.OrdinalIgnoreCase) ||
                raw.Trim() == ":" ||
                raw.Trim() == "-" ||
                raw.Trim() == "." ||
                raw.Trim() == "0" ||
                (raw.Trim().Length == 1 && !char.IsDigit(raw.Trim()[0]))
            )
                return null;
            
            // { 2 } Manejo de fechas inválidas como "2026-03-17 : 24:40:34" o "1:46:21 24:46:21 24:46:21 -05:00" , "12" , ""
            if (raw.Contains(":", StringComparison.OrdinalIgnoreCase) && !raw.Contains("-", StringComparison.OrdinalIgnoreCase))
            {
                // This step is reached only for strings that contain ":" and no "-", such as
                // "03/17/2026 14:05:00" or "2:05:00 PM".
                string[] formatos =
                     {
                        "MM/dd/yyyy HH:mm:ss",
                        "MM/dd/yyyy H:mm:ss",
                        "YYYY-MM-DD HH:MM:SS",
                        "HH:mm:ss",         // FileMaker puro
                        "H:mm:ss",
                        "hh:mm:ss tt",      // AM/PM
                        "h:mm:ss tt"
                    };

                // A format with no date part takes today's date from TryParseExact itself. For
                // example, "14:05:00" becomes today at 14:05:00.
                if (DateTime.TryParseExact(raw, formatos, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var parsed))
                {

                    // ? CASO ESPECIAL: solo hora (FileMaker)
                    if (parsed.Year == 1899 && parsed.Month == 12 && parsed.Day == 30)
                    {
                        // For a value written with the date 12/30/1899, such as "12/30/1899
                        // 08:15:00", the date is replaced with today and the clock time is kept.
                        var hoy = DateTime.Now;

                        parsed = new DateTime(
                            hoy.Year,
                            hoy.Month,
                            hoy.Day,
                            parsed.Hour,
                            parsed.Minute,
                            parsed.Second
                        );
                    }

                    // Strings that match none of the formats fall through to the checks below
                    // rather than returning here.
                    return parsed;
                }
            }

            // { 3 } Manejo de otros errores inválidos como "0:00:00" o "0:00" o "-2022-20-14 00:43:10 -06:00"
            if (raw.Equals("0:00:00", StringComparison.OrdinalIgnoreCase) ||
                raw.Equals("0:00", StringComparison.OrdinalIgnoreCase) ||
                raw == "?" ||
                (raw != null && raw.Contains('"')) ||
                raw.Equals("0", StringComparison.OrdinalIgnoreCase) ||
                raw.Equals("0000-00-00 00:00:00 -05:00", StringComparison.OrdinalIgnoreCase) ||
                raw.Equals("-2022-20-14 00:43:10 -06:00", StringComparison.OrdinalIgnoreCase) ||
                raw.Equals("1/0/0000 12:00:00 AM", StringComparison.OrdinalIgnoreCase))
                return null;

            // ?? FileMaker a veces manda con slash
            raw = raw.Replace("/", "-");

            // This parse uses the invariant culture, month first like the slash dates above,
            // whatever the device culture. A value with an offset such as "-05:00" is converted
            // to local time, so the result can differ from the written clock time.
            if (DateTime.TryParse(raw, System.Globalization.CultureInfo.InvariantCulture, out var value))
                return value;

            // Reached when even the general parse fails.
            return null;
        }

        /// <summary>
        /// Writes the round-trip "o" format, so the converter reads its own output back. A null
        /// value is written as JSON null.
        /// </summary>
        public override void Write(Utf8JsonWriter writer, DateTime? value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value?.ToString("o"));
        }
    }

    /// <summary>
    /// Gives the same texts as EstadoTexto, here for a binding. A value that Convert.ToDecimal
    /// cannot convert throws instead of returning "Desconocido".
    /// </summary>
    public class EstadoToTextoConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "Desconocido";

            var estado = System.Convert.ToDecimal(value);

            return estado switch
            {
                1 => "Por limpiar",
                6 => "En limpieza",
                2 => "Por inspección",
                3 => "Por entregar",
                4 => "Ocupada",
                0 => "Libre",
                5 => "Checkout",
                _ => "Desconocido"
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class FechaToFormatoConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "--";

            // The bound value must be a DateTime. Any other type makes this cast throw.
            var fecha = (DateTime)value;

            // ConverterParameter can supply the format. Formatting uses the thread's current
            // culture, not the culture argument, so month names and AM/PM follow the device.
            return fecha.ToString(parameter?.ToString() ?? "dd MMM hh:mm tt");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class EstadoToVisibleConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object? Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null state is never visible, whatever the parameter.
            if (value == null) return false;

            var estado = System.Convert.ToDecimal(value);
            // Convert.ToDecimal(null) returns 0, so a binding with no parameter shows the element
            // only for state 0.
            var esperado = System.Convert.ToDecimal(parameter);

            // For example, with ConverterParameter 6 this is true only when the room is in state
            // 6.
            return estado == esperado;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class EstadoToColorConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Uses the same palette as EstadoToCircleDrawableConverter. Gray covers both null and
            // unknown codes.
            if (value == null) return Microsoft.Maui.Graphics.Colors.Gray;

            var estado = System.Convert.ToDecimal(value);

            return estado switch
            {
                1 => Microsoft.Maui.Graphics.Colors.Orange,      // por limpiar
                6 => Microsoft.Maui.Graphics.Colors.Gold,        // en limpieza
                2 => Microsoft.Maui.Graphics.Colors.DodgerBlue,  // por inspección
                3 => Microsoft.Maui.Graphics.Colors.Blue,        // por entregar
                4 => Microsoft.Maui.Graphics.Colors.Red,         // ocupada
                0 => Microsoft.Maui.Graphics.Colors.LightGreen,  // libre
                5 => Microsoft.Maui.Graphics.Colors.Purple,      // checkout
                _ => Microsoft.Maui.Graphics.Colors.Gray
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class EstadoToTextColorConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only state 0 gets black text, against its light green background. Every other state,
            // and null, gets white.
            if (value == null) return Microsoft.Maui.Graphics.Colors.White;

            var estado = System.Convert.ToDecimal(value);

            return estado switch
            {
                0 => Microsoft.Maui.Graphics.Colors.Black, // LIBRE (porque es verde clarito)
                _ => Microsoft.Maui.Graphics.Colors.White
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class EstadoToCircleDrawableConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new drawable is created on every conversion, one per bound item.
            if (value == null) return new CircleDrawable(Microsoft.Maui.Graphics.Colors.Gray);

            var estado = System.Convert.ToDecimal(value);

            Microsoft.Maui.Graphics.Color color = estado switch
            {
                1 => Microsoft.Maui.Graphics.Colors.Orange,
                6 => Microsoft.Maui.Graphics.Colors.Gold,
                2 => Microsoft.Maui.Graphics.Colors.DodgerBlue,
                3 => Microsoft.Maui.Graphics.Colors.Blue,
                4 => Microsoft.Maui.Graphics.Colors.Red,
                0 => Microsoft.Maui.Graphics.Colors.LightGreen,
                5 => Microsoft.Maui.Graphics.Colors.Purple,
                _ => Microsoft.Maui.Graphics.Colors.Gray
            };

            return new CircleDrawable(color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class HoraIniToImageConverter : Microsoft.Maui.Controls.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is turned into text and parsed with the current culture, so a string in a
            // day-first format can fail on a month-first device and return null.
            if (value == null)
                return null;

            // 🔥 CONVERSIÓN SEGURA
            if (!DateTime.TryParse(value.ToString(), out var horaIni))
                return null;

            // ⏱️ SIN VALOR REAL → usar siguiente hora
            if (horaIni.Year == 1 || (horaIni.Hour == 0 && horaIni.Minute == 0))
            {
                // A default date or an exact midnight counts as "no time". It becomes one hour
                // from now, giving a 60-minute difference, so the result is "today.png", or the
                // later icon after 23:00.
                horaIni = DateTime.Now.AddHours(1);
            }

            var diff = horaIni - DateTime.Now;

            // The checks run in order: past or now, then within 10 minutes, then later today, then
            // a later day. For example, a start 5 minutes ahead returns the 10-minute icon.
            if (diff.TotalMinutes <= 0)
                return "♻️.png"; // ahora
            if (diff.TotalMinutes <= 10)
                return "⏰.png"; // en 10 min
            // Reached only when the time is more than 10 minutes away, so "today.png" means later
            // today.
            if (horaIni.Date == DateTime.Now.Date)
                return "today.png"; // hoy
            return "🗓️.png"; // después
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }

    public class CircleDrawable : Microsoft.Maui.Graphics.IDrawable
    {
        private readonly Microsoft.Maui.Graphics.Color _color;

        public CircleDrawable(Microsoft.Maui.Graphics.Color color)
        {
            _color = color;
        }

        public void Draw(Microsoft.Maui.Graphics.ICanvas canvas, RectF dirtyRect)
        {
            canvas.FillColor = _color;
            // The circle is centred in the drawing area with a radius of half its width, so a
            // drawing area taller than it is wide leaves space above and below.
            canvas.FillCircle(dirtyRect.Center.X, dirtyRect.Center.Y, dirtyRect.Width / 2);
        }
    }
}
