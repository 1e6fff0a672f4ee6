/*
 * A Shell whose single content item is a MainPage.
 */
namespace mauiEVNOVIAAmaLlaves;

public class AppShell : Shell
{
	public AppShell()
	{
		Items.Add(new ShellContent { Content = new MainPage() });
	}
}
