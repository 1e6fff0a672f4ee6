/*
 * Builds the MAUI app with App as its application and no other registrations.
 */
namespace mauiEVNOVIAAmaLlaves;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp() => MauiApp.CreateBuilder().UseMauiApp<App>().Build();
}
