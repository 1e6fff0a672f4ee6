/*
 * An Android launcher activity that adds nothing to MauiAppCompatActivity.
 */
using Android.App;

namespace mauiEVNOVIAAmaLlaves;

[Activity(MainLauncher = true)]
public class MainActivity : MauiAppCompatActivity
{
}
