/*
 * Login page code-behind that binds a new LoginViewModel and switches the whole app between light
 * and dark themes from a toggle.
 */
namespace mauiEVNOVIAAmaLlaves
{
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Starts false, so each new page forces Light in its constructor, overriding any earlier
        /// choice.
        /// </summary>
        private bool isDark = false;

        public LoginPage()
        {
            InitializeComponent();

            // Aplicar el tema según el estado actual
            Application.Current.UserAppTheme = isDark ? AppTheme.Dark : AppTheme.Light;

            BindingContext = new LoginViewModel();
        }

        private void OnThemeToggleClicked(object sender, EventArgs e)
        {
            isDark = !isDark;
            Application.Current.UserAppTheme = isDark ? AppTheme.Dark : AppTheme.Light;
        }
    }
}
