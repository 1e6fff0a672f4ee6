// Stand-in for MAUI's Android MauiApplication: Android creates it from a native handle and calls
// OnCreate, which builds the app. Here it also gives what MAUI's platform layer gives on a device
// and plain net10.0 lacks: the dispatcher and Preferences (see PlatformLayer.cs).
using System.Reflection;
using Android.Runtime;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui
{
	public abstract class MauiApplication : IPlatformApplication
	{
		protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
		{
		}

		protected abstract MauiApp CreateMauiApp();

		public IServiceProvider Services { get; private set; }

		public IApplication Application { get; private set; }

		public virtual void OnCreate()
		{
			DispatcherProvider.SetCurrent(new InmediatoDispatcherProvider());
			typeof(Preferences).GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!
				.Invoke(null, new object[] { new MemoriaPreferences() });

			IPlatformApplication.Current = this;
			var mauiApp = CreateMauiApp();
			Services = mauiApp.Services;
			Application = Services.GetRequiredService<IApplication>();
		}
	}
}
