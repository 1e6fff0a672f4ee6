/*
 * Shows one room's housekeeping detail and lets staff change its cleaning status. On construction
 * it loads the list of maids, then the room's cleaning record for the server's date, then the
 * guest or reservation details, depending on the room's status text. The page is its own binding
 * context, and its auto-properties reach the UI only through explicit OnPropertyChanged calls
 * after each load. Four button handlers post to the same HabitacionCambioStatus endpoint, each
 * with a Habitacion, Bitacora and Limpieza bundle. Three of them change the local ESTADO first and
 * restore it on failure. Every request carries the connection name and, when one is stored, a
 * bearer token.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using RoomingList.UIVelrobexMauiApp.Models;

namespace mauiEVNOVIAAmaLlaves
{
    public partial class DetallePage : ContentPage
    {
        /// <summary>
        /// Room shown by the page; the handlers assign its ESTADO in place, so the shared object
        /// the caller passed in sees the change too.
        /// </summary>
        public cHabitacionLimpieza HabitacionActual { get; set; }
        /// <summary>
        /// Holds only maid names; CargarRecamarerasAsync clears and refills it on every load.
        /// </summary>
        public ObservableCollection<string> Recamareras { get; set; } = new();
        /// <summary>
        /// Filled from the saved cleaning record and required by OnLimpiarClicked before it sends
        /// anything.
        /// </summary>
        public string RecamareraSeleccionada { get; set; }
        /// <summary>
        /// Limited to 150 characters by OnLimpiarClicked; the loaders set these auto-properties and
        /// then raise OnPropertyChanged by hand, because assigning them raises nothing.
        /// </summary>
        public string NotasLimpieza { get; set; }
        public string? HoraIniLimpieza { get; set; }
        /// <summary>
        /// Paid plus free adults from either the guest or the reservation lookup, whichever ran
        /// last.
        /// </summary>
        public int lAdultos { get; set; }
        public int lMenores { get; set; }
        public DateTime lFechaLlegada { get; set; }
        public DateTime lFechaSalida { get; set; }
        public string? lNombreHuesped { get; set; }
        /// <summary>
        /// Set once by the constructor and sent as X-Connection-Name on every request this page
        /// makes.
        /// </summary>
        string lConexionActual = "";
        /// <summary>
        /// Base address; each path is appended with a leading slash, so a base ending in "/" yields
        /// a double slash.
        /// </summary>
        string lURLActual = "";

        public DetallePage(cHabitacionLimpieza habitacion, string lConexion, string _lURL)
        {
            InitializeComponent();
            lConexionActual=lConexion;
            lURLActual = _lURL;
            HabitacionActual = habitacion;
            // Bindings resolve against this page's own properties rather than against the room
            // object.
            BindingContext = this; // importante para que los Bindings funcionen
            // Not awaited, so the constructor returns before any data arrives; each loader catches
            // its own exceptions and reports them in an alert.
            IniciarAsync();
        }

        /// <summary>
        /// Runs the two loads one after the other, never in parallel; the handlers also call it to
        /// refresh the page after a successful change.
        /// </summary>
        async void IniciarAsync()
        {
            //WebRequest de recamareras y limpiezas
            await CargarRecamarerasAsync(lConexionActual);
            // Runs only after the maid list is filled, so the saved maid name is set once the
            // names exist.
            await CargarLimpiezaAsync(lConexionActual);
        }

        /// <summary>
        /// The default name applies only when no argument is passed; IniciarAsync always passes
        /// lConexionActual.
        /// </summary>
        private async Task CargarRecamarerasAsync(string connectionName = "ClientePrueba")
        {
            try
            {
                LoadingOverlay.IsVisible = true;
                using HttpClient client = new HttpClient();
                string url = lURLActual+"/Recamareras";
                // A new client per call, so the headers set here do not leak into other requests.
                client.DefaultRequestHeaders.Add("X-Connection-Name", connectionName);
                // --- Agregar token si existe ---
                string token = Preferences.Get("AuthToken", "");
                // With no stored token, the request goes out without an Authorization header.
                if (!string.IsNullOrEmpty(token))
                {
                    client.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                }
                HttpResponseMessage response = await client.GetAsync(url);
                // Any non-2xx status throws here and ends in the catch below, which shows the
                // exception message.
                response.EnsureSuccessStatusCode();

                var json = await response.Content.ReadAsStringAsync();
                // Case-insensitive matching lets differently cased JSON names fill
                // NOMBRE_RECAMARERA; a literal JSON null gives null.
                var recamareras = JsonSerializer.Deserialize<List<Recamarera>>(json,
                    new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                // Cleared before adding so that a reload does not duplicate names; a null result
                // leaves the list empty.
                Recamareras.Clear();
                if (recamareras != null)
                {
                    foreach (var r in recamareras)
                    {
                        Recamareras.Add(r.NOMBRE_RECAMARERA);
                    }
                }
                LoadingOverlay.IsVisible = false;
            }
            catch (Exception ex)
            {
                // The overlay is hidden on both the success and the failure path.
                LoadingOverlay.IsVisible = false;
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Chains up to four GETs on one client: the server date, the room's cleaning for that
        /// date, then the guest if the status text says OCUPADO and the reservation line if it says
        /// RESERVADO.
        /// </summary>
        private async Task CargarLimpiezaAsync(string connectionName = "ClientePrueba")
        {
            try
            {
                // The inner catch shows the alert; the outer finally hides the overlay even if
                // showing that alert throws.
                try
                {
                    LoadingOverlay.IsVisible = true;
                    using HttpClient client = new HttpClient();

                    client.DefaultRequestHeaders.Add("X-Connection-Name", connectionName);
                    // --- Agregar token si existe ---
                    string token = Preferences.Get("AuthToken", "");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization =
                            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    }



                    //OBTIENE FECHA ACTUAL
                    HttpResponseMessage responseF = await client.GetAsync(lURLActual+ "/FechaVirtual");
                    // A failed date call throws here, so the cleaning, guest and reservation
                    // lookups are all skipped.
                    responseF.EnsureSuccessStatusCode();

                    var jsonF = await responseF.Content.ReadAsStringAsync();
                    // The date comes from the server rather than the device clock, so the lookup
                    // follows the server's notion of today.
                    var lDateNow = JsonSerializer.Deserialize<DateTime>(jsonF,
                        new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                    //Obtener las Limpiezas de las Habitaciones x Fecha
                    string noCuarto = HabitacionActual.NO_CUARTO;
                    // Formats as four-digit year, two-digit month and two-digit day joined by
                    // hyphens, used as a path segment.
                    string fecha = lDateNow.ToString("yyyy-MM-dd");
                    string url = $"{lURLActual}/LimpiezasSQL/{noCuarto}/{fecha}";

                    // --- Cambiar el nombre de la conexión a la actual ---
                    client.DefaultRequestHeaders.Remove("X-Connection-Name");
                    // Remove comes first because Add would append a second value to the existing
                    // header instead of replacing it.
                    client.DefaultRequestHeaders.Add("X-Connection-Name", lConexionActual);

                    // The status is checked by hand here, so a 404 does not throw the way
                    // EnsureSuccessStatusCode would.
                    HttpResponseMessage response = await client.GetAsync(url);

                    //ERROR 404 = Limpieza no encontrada
                    //ELSE= Error en la consulta
                    if (response.IsSuccessStatusCode)
                    {
                        // ReadFromJsonAsync without options uses web defaults, which match
                        // property names case-insensitively.
                        var limpieza = await response.Content.ReadFromJsonAsync<LimpiezaSQL>();
                        if (limpieza != null)
                        {
                            // A 404 skips this block and leaves the previous values, initially
                            // null, in place.
                            RecamareraSeleccionada = limpieza.RECAMARERA;
                            NotasLimpieza = limpieza.NOTAS_HAB;
                            HoraIniLimpieza = limpieza.HORA_INI;
                            OnPropertyChanged(nameof(RecamareraSeleccionada));
                            OnPropertyChanged(nameof(NotasLimpieza));
                            OnPropertyChanged(nameof(HoraIniLimpieza));
                        }
                    }
                    else if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {

                    }
                    else
                    {
                        // The error body is shown, but execution continues to the guest and
                        // reservation lookups.
                        var error = await response.Content.ReadAsStringAsync();
                        await Application.Current.MainPage.DisplayAlert("Error", error, "OK");
                    }


                    //OBTENER QUIEN TIENE ASIGNADO EL CUARTO
                    if (HabitacionActual.EstadoTexto.Contains("OCUPADO", StringComparison.OrdinalIgnoreCase))
                    {
                        // Reached only when EstadoTexto contains OCUPADO in any letter case.
                        string urlH = lURLActual + "/Huesped/" + noCuarto;

                        HttpResponseMessage responseH = await client.GetAsync(urlH);

                        if (responseH.IsSuccessStatusCode)
                        {
                            var huesped = await responseH.Content.ReadFromJsonAsync<cHuesped>();
                            if (huesped != null)
                            {
                                // For example, ADULTOS 2 and ADULTOS_SIN_COSTO 1 give lAdultos 3;
                                // minors are summed the same way.
                                lAdultos = huesped.ADULTOS + huesped.ADULTOS_SIN_COSTO;
                                lMenores = huesped.MENORES + huesped.MENORES_SIN_COSTO;
                                lFechaLlegada = huesped.FECHA_LLEGADA;
                                lFechaSalida = huesped.FECHA_SALIDA;
                                lNombreHuesped = huesped.NOMBRE_HUESPED;

                                OnPropertyChanged(nameof(lAdultos));
                                OnPropertyChanged(nameof(lMenores));
                                OnPropertyChanged(nameof(lFechaLlegada));
                                OnPropertyChanged(nameof(lFechaSalida));
                                OnPropertyChanged(nameof(lNombreHuesped));
                            }
                        }
                        else if (responseH.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {

                        }
                        else
                        {
                            var error = await responseH.Content.ReadAsStringAsync();
                            await Application.Current.MainPage.DisplayAlert("Error", error, "OK");
                        }
                    }

                    // This is a separate if, not an else; if the status text contained both words,
                    // these reservation values would overwrite the guest values.
                    if (HabitacionActual.EstadoTexto.Contains("RESERVADO", StringComparison.OrdinalIgnoreCase))
                    {
                        long lfolio = HabitacionActual.FOLIO_RESERVA;
                        int litem = HabitacionActual.ITEM_RESERVACION;
                        // The reservation is identified by folio and item from the room object,
                        // not by room number.
                        string urlR = $"{lURLActual}/ReservacionDetalle/{lfolio}/{litem}";

                        HttpResponseMessage responseR = await client.GetAsync(urlR);

                        if (responseR.IsSuccessStatusCode)
                        {
                            var reservacionDetalle = await responseR.Content.ReadFromJsonAsync<cReservacionDetalle>();
                            if (reservacionDetalle != null)
                            {
                                lAdultos = reservacionDetalle.ADULTOS + reservacionDetalle.ADULTOS_SIN_COSTO;
                                lMenores = reservacionDetalle.MENORES + reservacionDetalle.MENORES_SIN_COSTO;
                                lFechaLlegada = reservacionDetalle.FECHA_LLEGADA;
                                lFechaSalida = reservacionDetalle.FECHA_SALIDA;
                                lNombreHuesped = reservacionDetalle.NOMBRE_HUESPED;

                                OnPropertyChanged(nameof(lAdultos));
                                OnPropertyChanged(nameof(lMenores));
                                OnPropertyChanged(nameof(lFechaLlegada));
                                OnPropertyChanged(nameof(lFechaSalida));
                                OnPropertyChanged(nameof(lNombreHuesped));
                            }
                        }
                        else if (responseR.StatusCode == System.Net.HttpStatusCode.NotFound)
                        {

                        }
                        else
                        {
                            var error = await responseR.Content.ReadAsStringAsync();
                            await Application.Current.MainPage.DisplayAlert("Error", error, "OK");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Covers network exceptions, JSON errors and a failed date call; the overlay
                    // is then hidden in the finally.
                    await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
                }
            }
            finally
            {
                LoadingOverlay.IsVisible = false;
            }
        }

        /// <summary>
        /// Maps a dirty state to its clean counterpart: S→O, D→L, C→R. The local ESTADO changes
        /// before the POST is sent, and goes back to lEstadoH if the POST fails.
        /// </summary>
        private async void OnLimpiarClicked(object sender, EventArgs e)
        {
            // Stays empty if ESTADO matches none of the switch cases.
            string lDescBitacora = string.Empty;
            // Snapshot of the original status, used both for the send guard and for rollback.
            string lEstadoH = HabitacionActual.ESTADO;

            // Validación de la recamarera
            if (string.IsNullOrEmpty(RecamareraSeleccionada))
            {
                // Nothing is changed or sent when no maid is selected.
                await DisplayAlert("Error", "Por favor, selecciona una recamarera antes de limpiar.", "OK");
                return;
            }

            // Validar máximo 150 caracteres de las notas
            if (NotasLimpieza != null && NotasLimpieza.Length > 150)
            {
                // For example, 180 characters are cut to 150 and the method returns without
                // sending; a second press then passes this check.
                NotasLimpieza = NotasLimpieza.Substring(0, 150);
                await DisplayAlert("Aviso", "Las notas no pueden exceder los 150 caracteres.", "OK");
                return;
            }

            try
            {
                // Disabling the button blocks a double tap while the request is pending; the
                // finally re-enables it.
                cmdLimpiar.IsEnabled = false;
                LoadingOverlay.IsVisible = true;

                //ACTUALIZA EL LOCAL, Y ARMA EL QUERY PARA EL CAMBIO DE ESTADO
                switch (HabitacionActual.ESTADO)
                {
                    case "S": //SUCIO OCUPADO
                        HabitacionActual.ESTADO = "O";
                        lDescBitacora = "SUCIO OCUPADO A LIMPIO OCUPADO";
                        break;
                    case "D": //SUCIO LIBRE
                        HabitacionActual.ESTADO = "L";
                        lDescBitacora = "SUCIO LIBRE A LIMPIO LIBRE";
                        break;
                    case "C": //SUCIO RESERVADO
                        HabitacionActual.ESTADO = "R";
                        lDescBitacora = "SUCIO RESERVADO A LIMPIO RESERVADO";
                        break;
                }
                // nameof yields just "ESTADO", so the page raises the notification under that
                // name.
                OnPropertyChanged(nameof(HabitacionActual.ESTADO));


                //ARMA EL OBJETO PARA ENVIARLO AL BACK
                var bitacora = new Bitacora
                {
                    NOMBRE_USUARIO = "MoAp",
                    DESCRIPCION_ACCION = lDescBitacora,
                    REF1 = HabitacionActual.NO_CUARTO,
                    REF2 = "",
                    REF3 = Preferences.Get("UsuarioEVNOVIA", "//"),
                    REF4 = "",
                    REF5 = ""
                };
                // FECHA uses the device clock, unlike the loader, which uses the server's
                // FechaVirtual.
                var limpieza = new Limpieza
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    FECHA = DateTime.Now,
                    RECAMARERA = RecamareraSeleccionada,
                    HORA_INI = "",
                    HORA_FIN = "",
                    NOTAS_HAB = NotasLimpieza,
                    INSTRUCCION = "LIMPIEZA",
                };
                // ESTADO here already holds the new clean status set by the switch.
                var habitacion = new Habitacion
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    ESTADO = HabitacionActual.ESTADO,
                    TIPO = HabitacionActual.TIPO,
                    INFORMACION = HabitacionActual.INFORMACION,
                    FECHA_BLOQUEOFIN = HabitacionActual.FECHA_BLOQUEOFIN
                };
                // The three objects are serialized together as one request body.
                var request = new SolicitudCambioStatus<Habitacion, Bitacora, Limpieza>(habitacion, bitacora, limpieza);

                //ENVIAR AL SERVIDOR EL CAMBIO
                if (lEstadoH == "S" || lEstadoH == "D" || lEstadoH == "C")
                {
                    using HttpClient client = new HttpClient();

                    // Reached only if the original status was S, D or C; for any other status
                    // nothing is sent and no message is shown.
                    var url = lURLActual+"/Habitaciones/HabitacionCambioStatus";
                    // --- Cambiar el nombre de la conexión a la actual ---
                    client.DefaultRequestHeaders.Add("X-Connection-Name", lConexionActual);
                    // --- Agregar token si existe ---
                    string token = Preferences.Get("AuthToken", "");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization =
                            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    }

                    var json = JsonSerializer.Serialize(request);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);

                    if (!response.IsSuccessStatusCode)
                    {
                        var error = await response.Content.ReadAsStringAsync();
                        HabitacionActual.ESTADO = lEstadoH;
                        await DisplayAlert("Error", "No se pudo actualizar: " + error, "OK");
                        return;
                    }
                    // EstadoTexto now reflects the new status, so the message names the clean
                    // state.
                    await DisplayAlert("Éxito", "Se actualizó el estado a " + HabitacionActual.EstadoTexto + ".", "OK");
                };
            }
            catch (Exception ex)
            {
                // The catch also restores the status when serialization or the network call
                // throws.
                HabitacionActual.ESTADO = lEstadoH;
                await DisplayAlert("Error", "Ocurrió un error: " + ex.Message, "OK");
            }
            finally
            {
                LoadingOverlay.IsVisible = false;
                // Runs on every path, including the early return after a failed POST.
                cmdLimpiar.IsEnabled = true;
            }
        }
        /// <summary>
        /// Registers the start of cleaning without changing the local ESTADO, so it needs no
        /// rollback on failure. On success it reloads the page so the stored start time appears.
        /// </summary>
        async void OnIniciarLimpiarClicked(object sender, EventArgs e)
        {
            string lDescBitacora = string.Empty;
            string lEstadoH = HabitacionActual.ESTADO;
            try
            {
                cmdIniciarLimpiar.IsEnabled = false;
                LoadingOverlay.IsVisible = true;


                //ACTUALIZA EL LOCAL, Y ARMA EL QUERY PARA EL CAMBIO DE ESTADO
                switch (HabitacionActual.ESTADO)
                {
                    case "S": //SUCIO OCUPADO
                        lDescBitacora = "INICIO LIMPIEZA OCUPADO";
                        break;
                    case "D": //SUCIO LIBRE
                        lDescBitacora = "INICIO LIMPIEZA LIBRE";
                        break;
                    case "C": //SUCIO RESERVADO
                        lDescBitacora = "INICIO LIMPIEZA RESERVADO";
                        break;
                }
                // The status is not changed here; the notification only re-reads the current
                // value.
                OnPropertyChanged(nameof(HabitacionActual.ESTADO));


                //ARMA EL OBJETO PARA ENVIARLO AL BACK
                var bitacora = new Bitacora
                {
                    NOMBRE_USUARIO = "MoAp",
                    DESCRIPCION_ACCION = lDescBitacora,
                    REF1 = HabitacionActual.NO_CUARTO,
                    REF2 = "",
                    REF3 = Preferences.Get("UsuarioEVNOVIA", "//"),
                    REF4 = "",
                    REF5 = ""
                };
                // Maid and notes are sent empty; only the instruction marks this as a start.
                var limpieza = new Limpieza
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    FECHA = DateTime.Now,
                    RECAMARERA = "",
                    HORA_INI = "",
                    HORA_FIN = "",
                    NOTAS_HAB = "",
                    INSTRUCCION = "INICIO LIMPIEZA",
                };
                // Carries the unchanged current status.
                var habitacion = new Habitacion
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    ESTADO = HabitacionActual.ESTADO,
                    TIPO = HabitacionActual.TIPO,
                    INFORMACION = HabitacionActual.INFORMACION,
                    FECHA_BLOQUEOFIN = HabitacionActual.FECHA_BLOQUEOFIN
                };
                var request = new SolicitudCambioStatus<Habitacion, Bitacora, Limpieza>(habitacion, bitacora, limpieza);


                //ENVIAR AL SERVIDOR EL CAMBIO
                if (lEstadoH == "S" || lEstadoH == "D" || lEstadoH == "C")
                {
                    using HttpClient client = new HttpClient();

                    // Sent only when the room is in S, D or C; a clean or blocked room produces no
                    // request.
                    var url = lURLActual+"/Habitaciones/HabitacionCambioStatus";
                    // --- Cambiar el nombre de la conexión a la actual ---
                    client.DefaultRequestHeaders.Add("X-Connection-Name", lConexionActual);
                    // --- Agregar token si existe ---
                    string token = Preferences.Get("AuthToken", "");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization =
                            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    }

                    var json = JsonSerializer.Serialize(request);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);

                    if (!response.IsSuccessStatusCode)
                    {
                        var error = await response.Content.ReadAsStringAsync();
                        await DisplayAlert("Error", "No se pudo registrar inicio limpiza: " + error, "OK");
                        return;
                    }
                    // Not awaited: the reload runs while the success alert is showing, and it
                    // shows and hides the overlay on its own.
                    IniciarAsync();
                    await DisplayAlert("Éxito", "Se registró el inicio de limpieza.", "OK");
                };
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Ocurrió un error: " + ex.Message, "OK");
            }
            finally
            {
                LoadingOverlay.IsVisible = false;
                cmdIniciarLimpiar.IsEnabled = true;
            }
        }


        /// <summary>
        /// The reverse of OnLimpiarClicked: O becomes S, L becomes D and R becomes C. The local
        /// status changes before the POST and is restored on failure.
        /// </summary>
        private async void OnEnsuciarClicked(object sender, EventArgs e)
        {
            string lDescBitacora = string.Empty;
            string lEstadoH = HabitacionActual.ESTADO;
            try
            {
                cmdEnsuciar.IsEnabled = false;
                LoadingOverlay.IsVisible = true;


                //ACTUALIZA EL LOCAL, Y ARMA EL QUERY PARA EL CAMBIO DE ESTADO
                switch (HabitacionActual.ESTADO)
                {
                    case "O": //LIMPIO OCUPADO
                        HabitacionActual.ESTADO = "S";
                        lDescBitacora = "LIMPIO OCUPADO A SUCIO OCUPADO";
                        break;
                    case "L": //LIMPIO LIBRE
                        HabitacionActual.ESTADO = "D";
                        lDescBitacora = "LIMPIO LIBRE A SUCIO LIBRE";
                        break;
                    case "R": //LIMPIO RESERVADO
                        HabitacionActual.ESTADO = "C";
                        lDescBitacora = "LIMPIO RESERVADO A SUCIO RESERVADO";
                        break;
                }
                OnPropertyChanged(nameof(HabitacionActual.ESTADO));


                //ARMA EL OBJETO PARA ENVIARLO AL BACK
                var bitacora = new Bitacora
                {
                    NOMBRE_USUARIO = "MoAp",
                    DESCRIPCION_ACCION = lDescBitacora,
                    REF1 = HabitacionActual.NO_CUARTO,
                    REF2 = "",
                    REF3 = Preferences.Get("UsuarioEVNOVIA", "//"),
                    REF4 = "",
                    REF5 = ""
                };
                // The instruction ENSUCIAR is sent with an empty maid, times and notes.
                var limpieza = new Limpieza
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    FECHA = DateTime.Now,
                    RECAMARERA = "",
                    HORA_INI = "",
                    HORA_FIN = "",
                    NOTAS_HAB = "",
                    INSTRUCCION = "ENSUCIAR",
                };
                // ESTADO here already holds the new dirty status.
                var habitacion = new Habitacion
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    ESTADO = HabitacionActual.ESTADO,
                    TIPO = HabitacionActual.TIPO,
                    INFORMACION = HabitacionActual.INFORMACION,
                    FECHA_BLOQUEOFIN = HabitacionActual.FECHA_BLOQUEOFIN
                };
                var request = new SolicitudCambioStatus<Habitacion, Bitacora, Limpieza>(habitacion, bitacora, limpieza);


                //ENVIAR AL SERVIDOR EL CAMBIO
                if (lEstadoH == "O" || lEstadoH == "L" || lEstadoH == "R")
                {
                    using HttpClient client = new HttpClient();

                    // Only reached when the original status was O, L or R; any other status leaves
                    // the room untouched locally and sends nothing.
                    var url = lURLActual+"/Habitaciones/HabitacionCambioStatus";
                    // --- Cambiar el nombre de la conexión a la actual ---
                    client.DefaultRequestHeaders.Add("X-Connection-Name", lConexionActual);
                    // --- Agregar token si existe ---
                    string token = Preferences.Get("AuthToken", "");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization =
                            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    }

                    var json = JsonSerializer.Serialize(request);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);

                    if (!response.IsSuccessStatusCode)
                    {
                        var error = await response.Content.ReadAsStringAsync();
                        HabitacionActual.ESTADO = lEstadoH;
                        await DisplayAlert("Error", "No se pudo actualizar: " + error, "OK");
                        return;
                    }
                    // Reloads the cleaning and occupancy data without awaiting it, then confirms
                    // with the new status text.
                    IniciarAsync();
                    await DisplayAlert("Éxito", "Se actualizó el estado a " + HabitacionActual.EstadoTexto + ".", "OK");
                };
            }
            catch (Exception ex)
            {
                HabitacionActual.ESTADO = lEstadoH;
                await DisplayAlert("Error", "Ocurrió un error: " + ex.Message, "OK");
            }
            finally
            {
                LoadingOverlay.IsVisible = false;
                cmdEnsuciar.IsEnabled = true;
            }
        }

        /// <summary>
        /// Turns a blocked room (B) into dirty-free (D) locally, posts the change and restores B if
        /// the request fails.
        /// </summary>
        private async void OnDesbloquearClicked(object sender, EventArgs e)
        {
            string lEstadoH = HabitacionActual.ESTADO;
            try
            {
                cmdDesbloquear.IsEnabled = false;
                LoadingOverlay.IsVisible = true;

                //ACTUALIZA EL LOCAL, Y ARMA EL QUERY PARA EL CAMBIO DE ESTADO
                if (HabitacionActual.ESTADO == "B") //CUARTO BLOQUEADO
                {
                    // Any status other than B is left as it is, and the guard below then skips the
                    // request.
                    HabitacionActual.ESTADO = "D";
                    OnPropertyChanged(nameof(HabitacionActual.ESTADO));
                }


                //ARMA EL OBJETO PARA ENVIARLO AL BACK
                var bitacora = new Bitacora
                {
                    NOMBRE_USUARIO = "MoAp",
                    DESCRIPCION_ACCION = "DESBLOQUEO CUARTO",
                    REF1 = HabitacionActual.NO_CUARTO,
                    REF2 = "",
                    REF3 = Preferences.Get("UsuarioEVNOVIA", "//"),
                    REF4 = "",
                    REF5 = ""
                };
                var limpieza = new Limpieza
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    FECHA = DateTime.Now,
                    RECAMARERA = "",
                    HORA_INI = "",
                    HORA_FIN = "",
                    NOTAS_HAB = "",
                    INSTRUCCION = "DESBLOQUEAR",
                };
                // FECHA_BLOQUEOFIN is sent as it stands on the room object; this handler does not
                // clear it.
                var habitacion = new Habitacion
                {
                    NO_CUARTO = HabitacionActual.NO_CUARTO,
                    ESTADO = HabitacionActual.ESTADO,
                    TIPO = HabitacionActual.TIPO,
                    INFORMACION = HabitacionActual.INFORMACION,
                    FECHA_BLOQUEOFIN = HabitacionActual.FECHA_BLOQUEOFIN
                };
                var request = new SolicitudCambioStatus<Habitacion, Bitacora, Limpieza>(habitacion, bitacora, limpieza);


                //ENVIAR AL SERVIDOR EL CAMBIO
                if (lEstadoH == "B")
                {
                    using HttpClient client = new HttpClient();

                    // Sent only when the status was B before the click.
                    var url = lURLActual + "/Habitaciones/HabitacionCambioStatus";
                    // --- Cambiar el nombre de la conexión a la actual ---
                    client.DefaultRequestHeaders.Add("X-Connection-Name", lConexionActual);
                    // --- Agregar token si existe ---
                    string token = Preferences.Get("AuthToken", "");
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization =
                            new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    }

                    var json = JsonSerializer.Serialize(request);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    HttpResponseMessage response = await client.PostAsync(url, content);

                    if (!response.IsSuccessStatusCode)
                    {
                        var error = await response.Content.ReadAsStringAsync();
                        HabitacionActual.ESTADO = lEstadoH;
                        await DisplayAlert("Error", "No se pudo actualizar: " + error, "OK");
                        return;
                    }
                    await DisplayAlert("Éxito", "Se actualizó el estado a " + HabitacionActual.EstadoTexto + ".", "OK");
                };
            }
            catch (Exception ex)
            {
                // Restores the original status if building or sending the request throws.
                HabitacionActual.ESTADO = lEstadoH;
                await DisplayAlert("Error", "Ocurrió un error: " + ex.Message, "OK");
            }
            finally
            {
                LoadingOverlay.IsVisible = false;
                cmdDesbloquear.IsEnabled = true;
            }
        }

    }
}
