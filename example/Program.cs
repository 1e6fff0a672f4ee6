// Plays the Android launcher and no more: Android creates the application from a native handle,
// calls its OnCreate, then starts the main activity.
using Android.Runtime;
using mauiEVNOVIAAmaLlaves;

var app = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
app.OnCreate();
new MainActivity().OnCreate();

Console.WriteLine($"Página abierta: {Microsoft.Maui.Controls.Application.Current!.Windows[0].Page!.GetType().Name}");
