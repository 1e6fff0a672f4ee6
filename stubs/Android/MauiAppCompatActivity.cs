// Stand-in for MAUI's Android MauiAppCompatActivity: its OnCreate creates the app's window, as the
// device's activity does, and gives the window and each page that enters it a plain handler (see
// PlatformLayer.cs), so that DisplayAlert completes. RunOnUiThread runs work on the device's main
// thread.
using Microsoft.Maui.Controls;

namespace Microsoft.Maui
{
	public class MauiAppCompatActivity
	{
		public virtual void OnCreate()
		{
			var platformApp = IPlatformApplication.Current!;
			var context = new HostMauiContext(platformApp.Services);
			var window = (Window)platformApp.Application.CreateWindow(new ActivationState(context));

			var windowHandler = new HostWindowHandler();
			windowHandler.SetMauiContext(context);
			window.Handler = windowHandler;

			window.DescendantAdded += (_, e) => DarHandler(e.Element as Page, context);
			DarHandler(window.Page, context);
		}

		/// <summary>As on Android: the action runs on the main thread, where the user's input arrives.</summary>
		public void RunOnUiThread(Action action) => HiloPrincipal.Instancia.Post(_ => action(), null);

		static void DarHandler(Page page, IMauiContext context)
		{
			if (page == null || page.Handler != null)
				return;
			var handler = new HostPageHandler();
			handler.SetMauiContext(context);
			page.Handler = handler;
		}
	}
}
