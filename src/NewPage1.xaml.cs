/*
 * Lets the user pick one connection: a grouped radio button is added per connection name, and on
 * accept the checked name is matched back to its connection, whose connection string is saved in
 * Preferences before AppShell becomes the main page.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Controls;

namespace mauiEVNOVIAAmaLlaves;

public partial class NewPage1 : ContentPage, INotifyPropertyChanged
{
    public ObservableCollection<string> Opciones { get; set; }

    private string _opcionSeleccionada;
    public string OpcionSeleccionada
    {
        get => _opcionSeleccionada;
        set
        {
            // Unchanged values raise no notification.
            if (_opcionSeleccionada != value)
            {
                _opcionSeleccionada = value;
                OnPropertyChanged(nameof(OpcionSeleccionada));
            }
        }
    }

    public List<cConexionDto> lConexionesResponse { get; set; } = new();

    public NewPage1(List<cConexionDto> conexiones)
    {
        InitializeComponent();

        // Kept so the accept handler can map the chosen name back to its connection.
        lConexionesResponse = conexiones;

        // Usamos el layout ya declarado en XAML
        var opcionesLista = conexiones.Select(c => c.Nombre).ToList();

        foreach (var opcion in opcionesLista)
        {
            // Sharing GroupName makes the buttons exclusive, so at most one is checked.
            var radio = new RadioButton
            {
                Content = opcion,
                GroupName = "Opciones"
            };
            OpcionesLayout.Children.Add(radio);
        }
    }

    private async void OnAceptarClicked(object sender, EventArgs e)
    {
        // Buscar RadioButton seleccionado en el grupo
        var seleccionado = OpcionesLayout.Children
            .OfType<RadioButton>()
            .FirstOrDefault(r => r.IsChecked);

        if (seleccionado != null)
        {
            // If two connections share a name, the first in the list wins.
            var conexion = lConexionesResponse.FirstOrDefault(c => c.Nombre == (string)seleccionado.Content);

            if (conexion != null)
            {
                // Preferences persists across restarts; replacing MainPage afterwards discards
                // this page instead of pushing onto it.
                Preferences.Set("ConexionSeleccionada", conexion.CadenaConexion);

                // Reemplaza el MainPage actual por AppShell
                Application.Current.MainPage = new AppShell();
            }
            else
            {
                await DisplayAlert("Error", "No se encontró la conexión seleccionada", "OK");
            }
        }
        else
        {
            await DisplayAlert("Error", "Debes seleccionar una opción", "OK");
        }
    }


    private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Skips the event raised for the button being unchecked.
        if (e.Value)
        {
            var bindingContext = (sender as RadioButton)?.BindingContext as string;
            if (bindingContext != null)
            {
                OpcionSeleccionada = bindingContext;
            }
        }
    }

    /// <summary>
    /// With INotifyPropertyChanged relisted, interface subscribers get this event instead of the
    /// inherited one.
    /// </summary>
    public new event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
