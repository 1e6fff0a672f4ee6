/*
 * Starts the app with one window whose first page is LoginPage.
 */
namespace mauiEVNOVIAAmaLlaves;

public class App : Application
{
	protected override Window CreateWindow(IActivationState activationState) => new Window(new LoginPage());
}
