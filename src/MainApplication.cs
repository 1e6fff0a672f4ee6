/*
 * Android entry point: the platform constructs this application object, which builds the app
 * through MauiProgram.CreateMauiApp.
 */
using Android.App;
using Android.Runtime;

namespace mauiEVNOVIAAmaLlaves;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
