/*
 * Checks the app's starting state: the first page shown is LoginPage, and its theme button flips
 * UserAppTheme from Light to Dark and back again.
 */
using mauiEVNOVIAAmaLlaves;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Xunit;
using static Pruebas.Escenario;

namespace Pruebas;

/// <summary>
/// Tests in one xUnit collection run one after another, which keeps them from racing on the shared
/// Application.Current.
/// </summary>
[Collection("App")]
public class InicioTests
{
    [Fact]
    public Task AbreEnLoginPage() => ProbarAsync(async e =>
    {
        Assert.IsType<LoginPage>(Pagina);
    });

    [Fact]
    public Task CambiarTemaEnLoginPageAlternaClaroYOscuro() => ProbarAsync(async e =>
    {
        Assert.Equal(AppTheme.Light, Application.Current!.UserAppTheme);

        Boton(Pagina, "Cambiar tema").SendClicked();
        Assert.Equal(AppTheme.Dark, Application.Current.UserAppTheme);

        Boton(Pagina, "Cambiar tema").SendClicked();
        Assert.Equal(AppTheme.Light, Application.Current.UserAppTheme);
    });
}
