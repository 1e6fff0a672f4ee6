/*
 * Backs the sign-in screen. URL, Usuario and Password are bindable properties, and LoginCommand
 * posts Usuario and Password as JSON to URL plus "/Login". If the server refuses, the reply body
 * is shown in an alert and the screen stays as it is. If it accepts, the reply gives a token and a
 * list of connections. The URL, the token and the user go into Preferences, and then the main page
 * becomes NewPage1 with those connections.
 */
using System.ComponentModel;
using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Windows.Input;

namespace mauiEVNOVIAAmaLlaves
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        private string url;
        /// <summary>
        /// Each setter raises PropertyChanged, even when the new value equals the old one.
        /// </summary>
        public string URL
        {
            get => url;
            set { url = value; OnPropertyChanged(); }
        }

        private string usuario;
        public string Usuario
        {
            get => usuario;
            set { usuario = value; OnPropertyChanged(); }
        }

        private string password;
        public string Password
        {
            get => password;
            set { password = value; OnPropertyChanged(); }
        }

        public ICommand LoginCommand { get; }

        public LoginViewModel()
        {
            // Command takes a plain Action, so the login runs as async void and its result is
            // never awaited. Its own try/catch is what keeps a failure from escaping.
            LoginCommand = new Command(IniciarSesionAsync);
        }

        private async void IniciarSesionAsync()
        {
            try
            {
                using var client = new HttpClient();
                var response = await client.PostAsJsonAsync(URL + "/Login", new { Usuario, Password });

                if (!response.IsSuccessStatusCode)
                {
                    var error = await response.Content.ReadAsStringAsync();
                    await Application.Current.MainPage.DisplayAlert("Error", error, "OK");
                    return;
                }

                // {Token, Conexiones: [{Nombre, CadenaConexion}]}
                var login = await response.Content.ReadFromJsonAsync<JsonElement>();
                // Deserialize here uses the default options, which match names case-sensitively,
                // so each item needs exactly Nombre and CadenaConexion. A missing Conexiones or
                // Token property throws KeyNotFoundException, which the catch below shows as an
                // alert.
                var conexiones = login.GetProperty("Conexiones").Deserialize<List<cConexionDto>>();

                // MainPage, DetallePage and NewPage1 read these keys.
                Preferences.Set("URLEndPoint", URL);
                Preferences.Set("AuthToken", login.GetProperty("Token").GetString());
                Preferences.Set("UsuarioEVNOVIA", Usuario);

                // Setting MainPage replaces the whole page, so LoginPage is not kept to go back
                // to.
                Application.Current.MainPage = new NewPage1(conexiones);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "OK");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property, so setting Usuario raises "Usuario".
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
