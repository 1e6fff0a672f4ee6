// Stand-in for what MAUI's platform layer gives the app on a device and plain net10.0 lacks: the
// main thread, a dispatcher, Preferences, and handlers for the window and its pages whose MauiContext answers
// DisplayAlert by writing "title: message" to the console and accepting, as a user tapping the
// button does.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui
{
	/// <summary>
	/// The device's main thread: its work runs one piece at a time, and an await begun on it comes
	/// back to it, so the app's continuations never overlap.
	/// </summary>
	class HiloPrincipal : SynchronizationContext
	{
		public static readonly HiloPrincipal Instancia = new();

		public override void Post(SendOrPostCallback d, object state)
			=> ThreadPool.QueueUserWorkItem(_ => Send(d, state));

		public override void Send(SendOrPostCallback d, object state)
		{
			lock (this)
			{
				var anterior = Current;
				SetSynchronizationContext(this);
				try
				{
					d(state);
				}
				finally
				{
					SetSynchronizationContext(anterior);
				}
			}
		}
	}

	/// <summary>Runs the work at once, on the caller's thread.</summary>
	class InmediatoDispatcher : IDispatcher
	{
		public bool IsDispatchRequired => false;

		public bool Dispatch(Action action)
		{
			action();
			return true;
		}

		public bool DispatchDelayed(TimeSpan delay, Action action)
		{
			Task.Delay(delay).ContinueWith(_ => action());
			return true;
		}

		public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
	}

	class InmediatoDispatcherProvider : IDispatcherProvider
	{
		readonly IDispatcher dispatcher = new InmediatoDispatcher();

		public IDispatcher GetForCurrentThread() => dispatcher;
	}

	/// <summary>Preferences in memory, empty at each start of the app.</summary>
	class MemoriaPreferences : IPreferences
	{
		readonly Dictionary<(string, string), object> valores = new();

		public bool ContainsKey(string key, string sharedName = null) => valores.ContainsKey((sharedName, key));

		public void Remove(string key, string sharedName = null) => valores.Remove((sharedName, key));

		public void Clear(string sharedName = null)
		{
			foreach (var clave in valores.Keys.Where(k => k.Item1 == sharedName).ToList())
				valores.Remove(clave);
		}

		public void Set<T>(string key, T value, string sharedName = null) => valores[(sharedName, key)] = value;

		public T Get<T>(string key, T defaultValue, string sharedName = null)
			=> valores.TryGetValue((sharedName, key), out var valor) ? (T)valor : defaultValue;
	}

	/// <summary>The app's services, plus the DisplayAlert answer that MAUI looks up by key.</summary>
	class HostServices : IServiceProvider, IKeyedServiceProvider
	{
		const string DisplayAlertKey = "Microsoft.Maui.Controls.DisplayAlert";
		readonly IServiceProvider services;
		readonly Func<Page, AlertArguments, Task<bool>> alerta = (page, args) =>
		{
			Console.WriteLine($"{args.Title}: {args.Message}");
			return Task.FromResult(true);
		};

		public HostServices(IServiceProvider services) => this.services = services;

		public object GetService(Type serviceType) => services.GetService(serviceType);

		public object GetKeyedService(Type serviceType, object serviceKey)
			=> DisplayAlertKey.Equals(serviceKey) && serviceType == alerta.GetType()
				? alerta
				: (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

		public object GetRequiredKeyedService(Type serviceType, object serviceKey)
			=> GetKeyedService(serviceType, serviceKey)
				?? throw new InvalidOperationException($"No service for {serviceType} ({serviceKey}).");
	}

	class HostMauiContext : IMauiContext
	{
		public HostMauiContext(IServiceProvider services)
		{
			Services = new HostServices(services);
			Handlers = services.GetRequiredService<IMauiHandlersFactory>();
		}

		public IServiceProvider Services { get; }

		public IMauiHandlersFactory Handlers { get; }
	}

	class HostWindowHandler : ElementHandler<IWindow, object>
	{
		public HostWindowHandler() : base(new PropertyMapper<IWindow>())
		{
		}

		protected override object CreatePlatformElement() => new object();
	}

	class HostPageHandler : ViewHandler<IView, object>
	{
		public HostPageHandler() : base(new PropertyMapper<IView>())
		{
		}

		protected override object CreatePlatformView() => new object();
	}
}
